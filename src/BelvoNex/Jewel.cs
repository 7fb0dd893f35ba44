/*
 * Collectible that reacts when the ViralLeader's own collider hits it. It then hides itself,
 * increments the static ViralLeader.jewelCount, plays "Coin Magic" through PlayMusic (so the music
 * setting applies), shows a count message, enables its effect and destroys itself after timeEffect
 * seconds.
 */
using UnityEngine;
using System.Collections;

namespace BelvoNex
{
  [RequireComponent(typeof(Collider))]
  [RequireComponent(typeof(Renderer))]

  public class Jewel : MonoBehaviour
  {
    public GameObject collectEffect;
    public float timeEffect = 2.1f;
    public string textPartAfterCollected = "JEWEL";
    public Color color = Color.white;
    void OnCollisionEnter(Collision obj)
    {
      if (obj.collider.transform == ViralLeader.instance.transform)
      {
        Action();
      }
    }

    void Action()
    {
      // Hiding the renderer and collider first stops the jewel from being collected twice during
      // the delay before it is destroyed.
      GetComponent<Renderer>().enabled = false;
      GetComponent<Collider>().enabled = false;


      ViralLeader.jewelCount++;
      AudioControllerGame.PlayMusic("Coin Magic");

      // Messages exist only for counts 1 to 3. At 3 a second "GREAT!" message is pushed, and a
      // fourth jewel shows no message.
      switch (ViralLeader.jewelCount)
      {
        case 1:
          LevelConstructor.instance.scoreFlash.PushLocal("1 " + textPartAfterCollected.ToUpper() + "!", color);

          break;
        case 2:
          LevelConstructor.instance.scoreFlash.PushLocal("2 " + textPartAfterCollected.ToUpper() + "S!", color);

          break;
        case 3:
          LevelConstructor.instance.scoreFlash.PushLocal("3 " + textPartAfterCollected.ToUpper() + "S!", color);
          LevelConstructor.instance.scoreFlash.PushLocal("GREAT!", color);

          break;
      }

      collectEffect.SetActive(true);
      StartCoroutine(WaitMe(timeEffect));
    }


    IEnumerator WaitMe(float secondsToWait)
    {
      yield return new WaitForSeconds(secondsToWait);
      DestroyImmediate(gameObject);
    }
  }
}
