/*
 * Starts the game playlist when this object's screen area is tapped or clicked during active play,
 * and hides its renderer otherwise. Input follows the same pattern as the camera view button. Only
 * the first touch on its Began frame, or a mouse press, is converted to a world point. That point
 * is tested against a rectangle centred on this transform and sized by its lossy scale.
 */
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Changes the music playing with button control.
    /// </summary>
    public class MusicChangeButton : MonoBehaviour
    {
        public static MusicChangeButton instance;

        public Camera cam;

        private Vector3 v3;
        private Rect rect;

        /// <summary>
        ///     Sets the static instance.
        /// </summary>
        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        ///     Update this instance.
        /// </summary>
        private void Update()
        {
            // Hidden whenever the level is finished or not yet started, or the leader cannot be
            // controlled, which includes the start countdown.
            if (ViralLeader.isLevelFinished || !ViralLeader.isLevelStarted || !ViralLeader.instance.canControlLeader)
            {
                if (true == GetComponent<Renderer>().enabled)
                {
                    GetComponent<Renderer>().enabled = false;
                }

                return;
            }

            if (false == GetComponent<Renderer>().enabled)
            {
                GetComponent<Renderer>().enabled = true;
            }

            // Control
            if (Input.touchCount > 0)
            {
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

            rect = new Rect(transform.position.x - transform.lossyScale.x * 0.5f,
                            transform.position.y - transform.lossyScale.y * 0.5f,
                            transform.lossyScale.x,
                            transform.lossyScale.y);

            // Depth is ignored; only the x,y of the press decides the hit.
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
            gameObject.SendMessage("ButtonActionStart", SendMessageOptions.DontRequireReceiver); // Sound manager

            // Every hit calls StartPlayList again; nothing here tracks whether music is already
            // playing.
            AudioControllerGame.StartPlayList();
        }
    }
}
