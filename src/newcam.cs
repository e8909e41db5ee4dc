using UnityEngine;
using UnityEngine.UI;

    /// <summary>
    /// Moves the object it sits on with the mouse: left drag rotates, right drag pans, middle drag
    /// zooms. This only happens while isRacePressed is set.
    /// </summary>
    public class newcam : MonoBehaviour
    {
		private Vector3 mouseOrigin;	//Position of cursor when mouse dragging starts
		private bool isPanning;		//Is the camera being panned?
		private bool isRotating;	//Is the camera being rotated?
		private bool isZooming;		//Is the camera zooming?
        
        public float turnSpeed = 4.0f;		//Speed of camera turning when mouse moves in along an axis
		public float panSpeed = 4.0f;		//Speed of the camera when being panned
		public float zoomSpeed = 4.0f;		//Speed of the camera going back and forth
        public bool isRacePressed = true;
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
            // isRacePressed starts true, so mouse control works until the race button's pointer-up
            // handler clears it.
            if (isRacePressed == true)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    mouseOrigin = Input.mousePosition;
                    isRotating = true;
                }

                //Enable panning
                if (Input.GetMouseButtonDown(1))
                {
                    mouseOrigin = Input.mousePosition;
                    isPanning = true;
                }

                //Enable zooming
                if (Input.GetMouseButtonDown(2))
                {
                    mouseOrigin = Input.mousePosition;
                    isZooming = true;
                }

                //Disable movements on button release
                if (!Input.GetMouseButton(0)) isRotating = false;
                if (!Input.GetMouseButton(1)) isPanning = false;
                if (!Input.GetMouseButton(2)) isZooming = false;

                //Rotate camera along X and Y axis
                if (isRotating)
                {
                    // The offset is measured from where the drag started, not from the last frame.
                    // Holding the cursor still away from the start keeps it turning every frame.
                    // Half a screen width gives x = 0.5, so 0.5 * 4 = 2 degrees per frame.
                    Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);

                    // Turning about its own position turns in place. Pitch uses the local right
                    // axis and yaw uses world up, so the camera does not roll.
                    transform.RotateAround(transform.position, transform.right, -pos.y * turnSpeed);
                    transform.RotateAround(transform.position, Vector3.up, pos.x * turnSpeed);
                }

                //Move the camera linearly along X and Y axis
                if (isPanning)
                {
                    Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);

                    Vector3 move = new Vector3(pos.x * panSpeed, pos.y * panSpeed, 0);
                    transform.Translate(move, Space.Self);
                }

                //Move the camera linearly along Z axis
                if (isZooming)
                {
                    Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);

                    Vector3 move = pos.y * zoomSpeed * transform.forward;
                    // World space is used because move is already built from transform.forward;
                    // Space.Self would apply the rotation a second time.
                    transform.Translate(move, Space.World);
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
        }
    }
