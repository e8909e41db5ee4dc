using UnityEngine;

/// <summary>
/// The vehicle's drive. The race pedal sets raceOn, which HudCameraScript reads for the engine
/// pitch. applyBreak ends the race and holds the brake until releaseBreak.
/// </summary>
public class DriveScript : MonoBehaviour {
	public bool raceOn = false;
	public bool isBreak = false;

	public void applyBreak(){
		raceOn = false;
		isBreak = true;
	}
	public void releaseBreak(){
		isBreak = false;
	}
	public void onPointerDownRaceButton(){
		// The pedal does nothing while the brake is held.
		if(!isBreak)
			raceOn = true;
	}
	public void onPointerUpRaceButton(){
		raceOn = false;
	}
}
