/*
 * Drives an object toward a goal. Every frame it reads the saved Level and, for levels 1–5 and
 * 7–9, tweens the arrow toward y = 1 in a looping 2-second ease. Touching an EndPoint trigger
 * hides "Ending Position", advances the saved NextTarget, disables the joint, and snaps the object
 * to setposition. A second later, it flags the HUD's end position. Hitting a "Hardle" costs a life
 * and vibrates the device.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class stoneending : MonoBehaviour
{
    public GameObject arrow;
    public GameObject jointbraker;
    public GameObject setposition;
    private GameObject hudCameraObj;
    private HudCameraScript hudScript;
    private int Platform;
    // Use this for initialization
    void Start()
    {
        Platform = (int)Application.platform;
        hudCameraObj = GameObject.Find("Hud Camera");
        // This lookup must succeed before any collision or end trigger, because both use
        // hudScript.
        hudScript = (HudCameraScript)hudCameraObj.GetComponent(typeof(HudCameraScript));

    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame, so MoveTo is requested again each frame. Level 6, or any level
        // outside both lists, gets no arrow tween.
        int level = PlayerPrefs.GetInt("Level");
        if (level == 1 || level == 3 || level == 5 || level == 7 || level == 9 )
        {
            iTween.MoveTo(arrow, iTween.Hash("y", 1f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.loop, "time", 2.0f, "delay", 0.0f));
        }
        if (level == 2 || level == 4 || level==8)
        {
            iTween.MoveTo(arrow, iTween.Hash("y", 1f, "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.loop, "time", 2.0f, "delay", 0.0f));
        }
        

    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="EndPoint"){
            
            GameObject.Find("Ending Position").SetActive(false);
            // A missing NextTarget key reads as 0, so the first end trigger stores 1.
            PlayerPrefs.SetInt("NextTarget", (PlayerPrefs.GetInt("NextTarget") + 1));
              // Disabling makejoint comes before the snap, so the position and rotation are set
              // without that component active.
              jointbraker.GetComponent<makejoint>().enabled=false;
            transform.localPosition = setposition.transform.localPosition;
            // Rotation is reset to zero after the move, so the object rests level at setposition.
            transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
            StartCoroutine("levelenddley");
        }

        
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Hardle")
        {
            hudScript.consumeLife();
     
            // Handheld.Vibrate acts on handheld devices.
            Handheld.Vibrate ();
        }
    
    }
    IEnumerator levelenddley()
    {
        yield return new WaitForSeconds(1.0f);
        hudScript.endPosition = true;
        StopCoroutine("levelenddley");
    }
   
}
