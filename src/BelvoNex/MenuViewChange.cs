/*
 * Toggles the level camera between a back view and an overhead orthographic view whenever this
 * object's screen area is tapped or clicked. Each frame, Update first checks ViralLeader's static
 * level flags. Outside active play it hides this object's renderer, returns the camera to
 * perspective and stops. During play it eases ViralLeader's camera toward the view that wasTouch
 * selects. It then tests the current press against a rectangle built from this object's world
 * position and scale, and a hit calls Action, which flips wasTouch.
 */
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Changes the scene cameraView.
    /// </summary>
    public class MenuViewChange : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so if several instances wake, the last one wins.
        /// </summary>
        public static MenuViewChange instance;

        public Camera cam;
        public Transform cameraViewBack;
        public Transform cameraViewTop;
        public float smooth = 5.3f;

        private Vector3 v3;
        private Rect rect;

        public bool wasTouch;

        /// <summary>
        ///     Sets the static instance.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        ///     Start this instance.
        /// </summary>
        private void Start()
        {
            wasTouch = false;
        }

        /// <summary>
        ///     Update this instance.
        /// </summary>
        private void Update()
        {
            // The level is not running or leader control is withheld, so the button is hidden and
            // the camera is forced back to perspective; this keeps it from staying orthographic
            // outside play.
            if (ViralLeader.isLevelFinished || !ViralLeader.isLevelStarted || !ViralLeader.instance.canControlLeader)
            {
                if (true == GetComponent<Renderer>().enabled)
                {
                    GetComponent<Renderer>().enabled = false;
                }

                if (true == ViralLeader.instance.cameraTransform.GetComponent<Camera>().orthographic)
                {
                    ViralLeader.instance.cameraTransform.GetComponent<Camera>().orthographic = false;
                }

                return;
            }

            if (false == GetComponent<Renderer>().enabled)
            {
                GetComponent<Renderer>().enabled = true;
            }

            // Each frame moves Time.deltaTime * smooth of the remaining gap, so the camera
            // approaches the target without a fixed duration. At 60 fps with smooth 5.3 the factor
            // is about 0.088, roughly 9% per frame. Below about 5.3 fps the factor exceeds 1, Lerp
            // clamps it, and the camera snaps straight to the target.
            if (true == wasTouch)
            {
                // Show top view
                ViralLeader.instance.cameraTransform.localPosition = Vector3.Lerp(ViralLeader.instance.cameraTransform.localPosition,
                                                                                  cameraViewTop.localPosition,
                                                                                  Time.deltaTime * smooth);

                ViralLeader.instance.cameraTransform.rotation = Quaternion.Lerp(ViralLeader.instance.cameraTransform.rotation,
                                                                                cameraViewTop.rotation,
                                                                                Time.deltaTime * smooth);

                // The projection switches at once, while position and rotation are still easing.
                if (false == ViralLeader.instance.cameraTransform.GetComponent<Camera>().orthographic)
                {
                    ViralLeader.instance.cameraTransform.GetComponent<Camera>().orthographic = true;
                }
            }
            else
            {
                // Show back view
                ViralLeader.instance.cameraTransform.localPosition = Vector3.Lerp(ViralLeader.instance.cameraTransform.localPosition,
                                                                                  cameraViewBack.localPosition,
                                                                                  Time.deltaTime * smooth);

                ViralLeader.instance.cameraTransform.rotation = Quaternion.Lerp(ViralLeader.instance.cameraTransform.rotation,
                                                                                cameraViewBack.rotation,
                                                                                Time.deltaTime * smooth);

                // After the rotation lerp, forward is eased separately toward the back view's
                // forward, which re-derives the rotation from that direction.
                ViralLeader.instance.cameraTransform.forward = Vector3.Lerp(ViralLeader.instance.cameraTransform.forward,
                                                                            cameraViewBack.forward,
                                                                            Time.deltaTime * smooth);
                if (true == ViralLeader.instance.cameraTransform.GetComponent<Camera>().orthographic)
                {
                    ViralLeader.instance.cameraTransform.GetComponent<Camera>().orthographic = false;
                }
            }

            // Control
            if (Input.touchCount > 0)
            {
                // Only the first touch is read, and only on the frame it begins, so a held finger
                // toggles once. Any other touch phase ends the frame without falling back to the
                // mouse.
                if (Input.GetTouch(0).phase.Equals(TouchPhase.Began))
                {
                    v3 = cam.ScreenToWorldPoint(Input.GetTouch(0).position);
                }
                else
                {
                    return;
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                v3 = cam.ScreenToWorldPoint(Input.mousePosition);
            }
            else
            {
                return;
            }

            // The rectangle is centred on this object's x,y, with width and height equal to its
            // lossy scale in world units; for example, position (2, 1) and scale (1, 0.5) give x
            // from 1.5 to 2.5 and y from 0.75 to 1.25.
            rect = new Rect(transform.position.x - transform.lossyScale.x * 0.5f,
                            transform.position.y - transform.lossyScale.y * 0.5f,
                            transform.lossyScale.x,
                            transform.lossyScale.y);

            // Only the x and y of the pressed world point are compared; depth is dropped.
            if (true == rect.Contains(new Vector3(v3.x, v3.y, 0)))
            {
                Action();
            }

        }

        /// <summary>
        ///     Action this instance.
        /// </summary>
        public void Action()
        {
            // The view flips immediately; the coroutine below only sends the sound message and
            // then waits.
            wasTouch = !wasTouch;

            StartCoroutine(WaitMe(0.23f));
        }

        /// <summary>
        ///     Waits the me.
        /// </summary>
        /// <returns>The me.</returns>
        /// <param name="waitingSeconds">Waiting seconds.</param>
        private System.Collections.IEnumerator WaitMe(float waitingSeconds)
        {
            // DontRequireReceiver keeps the call silent when no component handles the message.
            gameObject.SendMessage("ButtonActionStart", SendMessageOptions.DontRequireReceiver); // Sound manager

            yield return new WaitForSeconds(waitingSeconds);
        }
    }
}
