/*
 * While a button is held, moves center backward two units per second and enables ExcavatorSound;
 * release stops both.
 */
using UnityEngine;

public class bucketdown : MonoBehaviour {

	public bool isRacePressed = false;
	public GameObject ExcavatorSound;
	public GameObject center;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(isRacePressed == true){

			// Moves only while local z lies within -4.1 to -0.8; outside that range center stays
			// put until release.
			if(center.transform.localPosition.z >= -4.1f)
			{
				if(center.transform.localPosition.z <= -0.8f)
				{
					center.transform.Translate(Vector3.back * Time.deltaTime*2);

					ExcavatorSound.SetActive(true);

				}
			}

		}

	}
	public void onPointerDownRaceButton(){
		isRacePressed = true;

	}
	
	public void onPointerUpRaceButton(){
		isRacePressed = false;
		ExcavatorSound.SetActive(false);

	}

}
