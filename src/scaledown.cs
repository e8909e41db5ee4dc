/*
 * While a UI button is held down, shrinks the center object's Y scale by 0.01 each frame and keeps
 * the sound object active. Releasing the button stops the shrinking and deactivates the sound.
 */
using UnityEngine;
using UnityEngine.UI;

    public class scaledown : MonoBehaviour
    {
        public bool isRacePressed=false;
        public GameObject ExcavatorSound;
        public GameObject center;
        public GameObject magic;
       
        // Use this for initialization
        void Start()
        {
         
            
        }

        // Update is called once per frame
        void Update()
        {if(isRacePressed==true){
                
                // The lower bound is checked before the step, so a Y of 0.40 still takes one more
                // step to about 0.39 and then stops.
                if (center.transform.localScale.y >= 0.4f){
                    // A Y above 1.17 is never shrunk.
                    if(center.transform.localScale.y <= 1.17f){
                    center.transform.localScale+=new Vector3(0f,-0.01f,0f);
                        ExcavatorSound.SetActive(true);
                    }
            }
            }
        }
        public void onPointerDownRaceButton()
        {
            isRacePressed = true;
        }

        public void onPointerUpRaceButton()
        {
            isRacePressed = false;
            // The sound is turned off only on release, not when the scale bound is reached.
            ExcavatorSound.SetActive(false);
        }

    }
