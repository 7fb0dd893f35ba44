/*
 * Keeps a pressed flag for one on-screen move or turn button, fed by TouchOnDown, TouchOnDrag and
 * TouchOnUp calls that pass a finger index. The index from the latest down or drag is remembered.
 * Only that finger's release clears the flag, whether it arrives through TouchOnUp or as an Ended
 * touch at the same index in Update; a mouse release also clears it. Outside active play, Update
 * clears the flag and hides the renderer.
 */
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Moves the turn button.
    /// </summary>
    public class MoveTurnButton : MonoBehaviour
    {
        public enum MOVE_TURN_TYPE { MoveForward, MoveBack, TurnLeft, TurnRight }
        public MOVE_TURN_TYPE moveTurnType;

        public bool isButtonPressed = false;

        private int _index = 0;

        /// <summary>
        ///     Resets the button state.
        /// </summary>
        private void Awake()
        {
            isButtonPressed = false;
        }

        /// <summary>
        ///     Touchs the on down.
        /// </summary>
        /// <param name="guiPos">GUI position.</param>
        /// <param name="indx">Index.</param>
        public void TouchOnDown(Vector3 guiPos, int indx)
        {
            _index = indx;
            isButtonPressed = true;
            gameObject.SendMessage("ButtonActionStart", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        ///     Touchs the on drag.
        /// </summary>
        /// <param name="guiPos">GUI position.</param>
        /// <param name="indx">Index.</param>
        public void TouchOnDrag(Vector3 guiPos, int indx)
        {
            // Unlike TouchOnDown, this sends no sound message; it only refreshes the index and the
            // pressed flag.
            _index = indx;
            isButtonPressed = true;
        }

        /// <summary>
        ///     Touchs the on up.
        /// </summary>
        /// <param name="guiPos">GUI position.</param>
        /// <param name="indx">Index.</param>
        public void TouchOnUp(Vector3 guiPos, int indx)
        {
            // A release from a different finger index is ignored, so another finger lifting does
            // not cancel this press.
            if (_index != indx)
            {
                return;
            }

            isButtonPressed = false;
            gameObject.SendMessage("ButtonActionStart", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        ///     Update this instance.
        /// </summary>
        private void Update()
        {
            if (true == ViralLeader.isLevelFinished || false == ViralLeader.isLevelStarted)
            {
                if (true == isButtonPressed)
                {
                    isButtonPressed = false;
                }

                if (true == GetComponent<Renderer>().enabled)
                {
                    GetComponent<Renderer>().enabled = false;
                }

                return;
            }

            // The sound message is sent only on the frame the button reappears, because the
            // renderer stays enabled afterwards.
            if (false == GetComponent<Renderer>().enabled)
            {
                gameObject.SendMessage("ButtonActionStart", SendMessageOptions.DontRequireReceiver); // Sound manager
                GetComponent<Renderer>().enabled = true;
            }

            if (Input.GetMouseButtonUp(0))
            {
                isButtonPressed = false;
                return;
            }

            // The loop position in the current touch list is compared with the stored index.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (TouchPhase.Ended == Input.GetTouch(i).phase &&
                    i == _index)
                {
                    isButtonPressed = false;
                    return;
                }
            }
        }
    }
}
