using UnityEngine;

/// <summary>
/// Sits on the joint breaker and holds the stone to the excavator while it is enabled. stoneending
/// disables it once the stone reaches its end point.
/// </summary>
public class makejoint : MonoBehaviour {
}
