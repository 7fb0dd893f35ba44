using UnityEngine;
using System.Collections;

namespace JalbeNor 
{
	public class BackToGroups : MonoBehaviour 
	{
		
		//**********************
		// S I N G L E T O N
		//**********************
		
		public static BackToGroups instance;
		
		//**********************
		// U N I T Y   F U N C S
		//**********************
		void Awake()
		{
			// The last instance to wake is the one stored.
			instance = this;
		}
		
		private Vector3 currTouchPos;
		
		void Update()
		{
			// Hidden, and input ignored, outside the level list.
			if(LevelManager.instance.mode != LevelManager.Mode.ShowLevels)
			{
				GetComponent<Renderer>().enabled = false;
				return;
			}
			
			GetComponent<Renderer>().enabled = true;
			
			bool touchSucc = false;
			
			// Touch wins over mouse. Only press (Began or button down) triggers; release just
			// records the position.
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase.Equals(TouchPhase.Ended))
				{
					currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				}
				else if(Input.GetTouch(0).phase.Equals(TouchPhase.Began))
				{
					currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					touchSucc = true;
				}
				else return;
			}
			else if(Input.GetMouseButtonUp(0)) 
			{
				currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
			else if(Input.GetMouseButtonDown(0))
			{
				currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				touchSucc = true;
			}
			else return;

			// World rect centred on the object, sized by scale: position (2,1), scale (1,0.5)
			// covers x 1.5..2.5, y 0.75..1.25.
			Rect r = new Rect(transform.position.x - transform.lossyScale.x * 0.5f,
			                  transform.position.y - transform.lossyScale.y * 0.5f,
			                  transform.lossyScale.x, transform.lossyScale.y);
			
			if(r.Contains(new Vector3(currTouchPos.x,currTouchPos.y,0)) && touchSucc)
			{
				transform.SendMessage("ButtonActionStart", currTouchPos, SendMessageOptions.DontRequireReceiver);
				// Delay lets the press animation play before the pages switch.
				StartCoroutine(WaitMe(0.385f));
			}
		}
		
		/// <summary>
		/// give the current animation the time to finish itself.
		/// this routine cares about this
		/// </summary>
		/// <param name="secondsToWait">Seconds to wait.</param>
		IEnumerator WaitMe(float secondsToWait)
		{		
			yield return new WaitForSeconds(secondsToWait);
			LevelManager.instance.currentPage = 1;
			LevelManager.instance.countPages = LevelManager.instance.groupPages.Count;
			LevelManager.instance.EnableGroupShowing(true);
		}
	}
} // namespace JalbeNor
