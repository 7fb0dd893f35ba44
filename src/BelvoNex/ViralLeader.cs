using System.Collections.Generic;
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     The leader: moved and turned by the held MoveTurnButtons, it gathers the free followers it
    ///     touches into a chain that trails it, and keeps the level's clock.
    /// </summary>
    public class ViralLeader : MonoBehaviour
    {
        public static ViralLeader instance;

        /// <summary>
        /// The level's state, static so that every script reads it without a reference. Awake
        /// resets it for each level.
        /// </summary>
        public static bool isLevelStarted;
        public static bool isLevelFinished;
        public static bool isPlayerWin;
        public static int jewelCount;
        public static float gameTimeDuration;

        /// <summary>
        /// Distance kept between the leader and each follower of the chain.
        /// </summary>
        public const float followDistance = 1.5f;

        public bool canControlLeader;
        public List<Transform> followers = new List<Transform>();
        public float moveSpeed = 5f;
        public Transform cameraTransform;
        public GameObject userObject;
        public Camera cam;

        private MoveTurnButton[] _buttons;
        private float _playTime;

        /// <summary>
        ///     Sets the static instance and resets the level.
        /// </summary>
        private void Awake()
        {
            instance = this;

            isLevelStarted = false;
            isLevelFinished = false;
            isPlayerWin = false;
            jewelCount = 0;
            // Each level starts with a minute on the clock; chronometers add to it.
            gameTimeDuration = 60;

            canControlLeader = false;
            _playTime = 0;
        }

        /// <summary>
        ///     Finds the buttons once.
        /// </summary>
        private void Start()
        {
            _buttons = FindObjectsOfType(typeof(MoveTurnButton)) as MoveTurnButton[];
        }

        /// <summary>
        ///     Update this instance.
        /// </summary>
        private void Update()
        {
            TrailFollowers();

            if (false == isLevelStarted || true == isLevelFinished)
            {
                return;
            }

            TouchControl();

            if (false == canControlLeader)
            {
                return;
            }

            MoveAndTurn();

            // The clock runs from "Go!", while the leader can be controlled. The level is won if a
            // follower is still in the chain when it runs out.
            _playTime += Time.deltaTime;
            if (_playTime >= gameTimeDuration)
            {
                isLevelFinished = true;
                isPlayerWin = followers.Count > 0;
            }
        }

        /// <summary>
        ///     Hands presses, holds and releases to the buttons they hit: the touch in world space
        ///     against a rect centred on the button and sized by its world scale.
        /// </summary>
        private void TouchControl()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                HandOn(Input.GetTouch(i).position, Input.GetTouch(i).phase, i);
            }

            if (Input.touchCount > 0)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                HandOn(Input.mousePosition, TouchPhase.Began, 0);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                HandOn(Input.mousePosition, TouchPhase.Ended, 0);
            }
            else if (Input.GetMouseButton(0))
            {
                HandOn(Input.mousePosition, TouchPhase.Moved, 0);
            }
        }

        private void HandOn(Vector3 screenPosition, TouchPhase phase, int index)
        {
            Vector3 v3 = cam.ScreenToWorldPoint(screenPosition);

            foreach (MoveTurnButton button in _buttons)
            {
                Rect rect = new Rect(button.transform.position.x - button.transform.lossyScale.x * 0.5f,
                                     button.transform.position.y - button.transform.lossyScale.y * 0.5f,
                                     button.transform.lossyScale.x,
                                     button.transform.lossyScale.y);

                if (false == rect.Contains(new Vector3(v3.x, v3.y, 0)))
                {
                    continue;
                }

                if (TouchPhase.Began == phase)
                {
                    button.TouchOnDown(v3, index);
                }
                else if (TouchPhase.Ended == phase || TouchPhase.Canceled == phase)
                {
                    button.TouchOnUp(v3, index);
                }
                else
                {
                    button.TouchOnDrag(v3, index);
                }
            }
        }

        /// <summary>
        ///     Each held button moves the leader along its facing or turns it, at moveSpeed.
        /// </summary>
        private void MoveAndTurn()
        {
            float step = moveSpeed * Time.deltaTime;

            foreach (MoveTurnButton button in _buttons)
            {
                if (false == button.isButtonPressed)
                {
                    continue;
                }

                switch (button.moveTurnType)
                {
                    case MoveTurnButton.MOVE_TURN_TYPE.MoveForward:
                        transform.position += transform.forward * step;
                        break;
                    case MoveTurnButton.MOVE_TURN_TYPE.MoveBack:
                        transform.position -= transform.forward * step;
                        break;
                    // Turning takes 20 degrees for each unit of speed.
                    case MoveTurnButton.MOVE_TURN_TYPE.TurnLeft:
                        transform.rotation = transform.rotation * Quaternion.Euler(0, -20 * step, 0);
                        break;
                    case MoveTurnButton.MOVE_TURN_TYPE.TurnRight:
                        transform.rotation = transform.rotation * Quaternion.Euler(0, 20 * step, 0);
                        break;
                }
            }
        }

        /// <summary>
        ///     Each follower of the chain keeps within followDistance of the one before it, and
        ///     faces it while it is drawn along.
        /// </summary>
        private void TrailFollowers()
        {
            Transform before = transform;

            foreach (Transform follower in followers)
            {
                Vector3 offset = follower.position - before.position;
                if (offset.magnitude > followDistance)
                {
                    follower.position = before.position + offset.normalized * followDistance;
                    follower.forward = -offset;
                }

                before = follower;
            }
        }

        /// <summary>
        ///     Bonds a follower to the end of the chain, behind the last of it.
        /// </summary>
        /// <param name="follower">Follower.</param>
        public void Bond(Transform follower)
        {
            Transform last = 0 == followers.Count ? transform : followers[followers.Count - 1];

            follower.position = last.position - last.forward * followDistance;
            follower.rotation = last.rotation;
            followers.Add(follower);
        }

        /// <summary>
        ///     A free follower that the leader touches joins the end of the chain.
        /// </summary>
        private void OnCollisionEnter(Collision obj)
        {
            if ("Follower" == obj.transform.tag && false == followers.Contains(obj.transform))
            {
                Bond(obj.transform);
            }
        }
    }
}
