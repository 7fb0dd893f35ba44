/*
 * Applies a bonus when ViralLeader's collider hits this pickup. bonusType 0 to 4 picks a fixed
 * effect, and 5 picks one of them at random. On contact the pickup is hidden by disabling its
 * child renderers and colliders, and Drink and Hamburger bring it back when they refuse. The
 * static counters are shared by all pickups and keep speed-ups and speed-downs within one of each
 * other. As a result, these bonuses leave speed at most one doubling or halving away from its
 * value when the counters were reset.
 */
using UnityEngine;

namespace BelvoNex
{
    /// <summary>
    ///     Handles all the bonus points.
    /// </summary>
    public class SpecialPoints : MonoBehaviour
    {
        /// <summary>
        /// Values outside 0 to 5 match no branch, so the pickup simply disappears with no effect.
        /// </summary>
        public int bonusType = 5;
        /// <summary>
        /// Shared by every pickup, and each pickup's Start resets them, so they restart whenever
        /// any pickup starts.
        /// </summary>
        public static int speedUpCounter;
        public static int speedDownCounter;
        public static int lastUp;
        public static int lastDown;

        private Component[] allRenderer;
        private Component[] allColliders;
        private ViralBreakingForce[] breakers;

        /// <summary>
        ///     Start this instance.
        /// </summary>
        private void Start()
        {
            speedUpCounter = 0;
            speedDownCounter = 0;
            // -1 never equals a counter, so the first refusal always shows its message.
            lastUp = -1;
            lastDown = -1;

            allRenderer = gameObject.GetComponentsInChildren(typeof(Renderer));
            allColliders = gameObject.GetComponentsInChildren(typeof(Collider));

            // Collected once at start, so breakers created later are not included; destroyed ones
            // compare equal to null and are skipped below.
            breakers = FindObjectsOfType(typeof(ViralBreakingForce)) as ViralBreakingForce[];
        }

        /// <summary>
        ///     Disco Ball.
        /// </summary>
        private void DiscoBallLittle()
        {
            AudioControllerGame.PlayMusic("Positive");
            LevelConstructor.instance.scoreFlash.PushLocal("Cubes Move Down");

            foreach (ViralBreakingForce brake in breakers)
            {
                if (null == brake)
                {
                    continue;
                }

                // Only breakers tagged Breaker play their own animationName.
                if (true == brake.tag.Equals("Breaker"))
                {
                    brake.GetComponent<Animation>().CrossFade(brake.animationName, 0.2f);
                }
            }
        }

        /// <summary>
        ///     Tickets.
        /// </summary>
        private void Tickets()
        {
            AudioControllerGame.PlayMusic("Positive");
            LevelConstructor.instance.scoreFlash.PushLocal("New Bird Created");
            ViralSpawner.instance.CreateFollower(true);
        }

        /// <summary>
        ///     Chronometer.
        /// </summary>
        private void Chronometer()
        {
            AudioControllerGame.PlayMusic("Positive");
            LevelConstructor.instance.scoreFlash.PushLocal("+30 Seconds");
            ViralLeader.gameTimeDuration += 30;
        }

        /// <summary>
        ///     Drink.
        /// </summary>
        private void Drink()
        {
            // A speed-up is allowed while it does not outnumber speed-downs. From 0 and 0, a drink
            // gives 1 and 0 and doubles speed; a second drink is then refused until a hamburger
            // brings the counts to 1 and 1.
            if (speedUpCounter <= speedDownCounter)
            {
                speedUpCounter++;

                AudioControllerGame.PlayMusic("Positive");
                LevelConstructor.instance.scoreFlash.PushLocal("Speed UP 2X");
                ViralLeader.instance.moveSpeed *= 2;
            }
            else
            {
                // The message shows once per counter value, so repeated refusals at the same count
                // stay quiet.
                if (lastUp != speedUpCounter)
                {
                    lastUp = speedUpCounter;
                    LevelConstructor.instance.scoreFlash.PushLocal("Drink: TRY AFTER HUMBURGER");
                }
                // Undoes the hiding done on collision, so a refused pickup stays in the level and
                // can be taken later.
                RendKiller(false);
            }
        }

        /// <summary>
        ///     Hamburguer.
        /// </summary>
        private void Hamburger()
        {
            if (speedDownCounter <= speedUpCounter)
            {
                speedDownCounter++;

                AudioControllerGame.PlayMusic("Negative");
                LevelConstructor.instance.scoreFlash.PushLocal("Speed DOWN 2X");
                // Halving mirrors the drink's doubling, so one of each returns speed to where it
                // started.
                ViralLeader.instance.moveSpeed /= 2;
            }
            else
            {
                if (lastDown != speedDownCounter)
                {
                    lastDown = speedDownCounter;
                    LevelConstructor.instance.scoreFlash.PushLocal("Hamburger: TRY AFTER DRINK");
                }
                RendKiller(false);
            }
        }

        /// <summary>
        ///     Unknown Surprise.
        /// </summary>
        private void UnknownSurprise()
        {
            // The upper bound is exclusive for integers, so this picks 0 to 4, one of the five
            // effects.
            switch (Random.Range(0, 5))
            {
                case 0:
                    DiscoBallLittle();
                    Debug.Log("don't know unknown surprise: DISCO BALL LITTLE");
                    break;

                case 1:
                    Tickets();
                    Debug.Log("don't know unknown surprise: TICKETS");
                    break;

                case 2:
                    Chronometer();
                    Debug.Log("don't know unknown surprise: CHRONOMETER");
                    break;

                case 3:
                    Drink();
                    Debug.Log("don't know unknown surprise: DRINK");
                    break;

                case 4:
                    Hamburger();
                    Debug.Log("don't know unknown surprise: HAMBURGER");
                    break;
            }
        }

        /// <summary>
        ///     OnCollisionEnter
        /// </summary>
        private void OnCollisionEnter(Collision obj)
        {
            if (obj.collider.transform == ViralLeader.instance.transform)
            {
                // The pickup is hidden before the effect runs, so a refused Drink or Hamburger can
                // re-enable it.
                RendKiller(true);

                if (0 == bonusType)
                {
                    DiscoBallLittle();
                }

                if (1 == bonusType)
                {
                    Tickets();
                }

                if (2 == bonusType)
                {
                    Chronometer();
                }

                if (3 == bonusType)
                {
                    Drink();
                }

                if (4 == bonusType)
                {
                    Hamburger();
                }

                if (5 == bonusType)
                {
                    UnknownSurprise();
                }
            }
        }

        /// <summary>
        ///     Rend the killer.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public void RendKiller(bool flag)
        {
            foreach (Renderer rend in allRenderer)
            {
                // A true flag hides and disables everything; false shows and enables it again.
                rend.enabled = !flag;
            }

            foreach (Collider col in allColliders)
            {
                col.enabled = !flag;
            }
        }
    }
}
