/*
 * While a UI button is held down, grows the center object's Y scale by 0.01 each frame and keeps
 * the sound object active. Releasing the button stops the growth and deactivates the sound.
 */
using UnityEngine;
using UnityEngine.UI;

    public class scaleup : MonoBehaviour
    {
        public bool isRacePressed = false;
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
          
                if (center.transform.localScale.y >=0f){
                 // The upper bound is checked before the step, so a Y of 1.14 still takes one more
                 // step to about 1.15 and then stops.
                 if(center.transform.localScale.y <= 1.14f){
                    center.transform.localScale+=new Vector3(0f,0.01f,0f);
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
            // The sound stays active until release, even after growth halts.
            ExcavatorSound.SetActive(false);
        }

    }
