using System.Collections.Generic;
using UnityEngine;

namespace JalbeNor 
{
	public class LevelManager : MonoBehaviour 
	{
		
		//**********************
		// S I N G L E T O N
		//**********************
		
		public static LevelManager instance;
		
		public enum Mode { ShowGroups, ShowLevels }
		public Mode mode;
		
		/// <summary>
		/// The group shown, counted from 1.
		/// </summary>
		public int currentPage = 1;
		public int countPages;
		
		/// <summary>
		/// One page per group, and the level list of each group at the same index.
		/// </summary>
		public List<GameObject> groupPages;
		public List<GameObject> levelPages;
		
		//**********************
		// U N I T Y   F U N C S
		//**********************
		void Awake()
		{
			instance = this;
		}
		
		void Start()
		{
			countPages = groupPages.Count;
			EnableGroupShowing(true);
		}
		
		private bool pressedOnPage;
		private Vector3 pressPos;
		
		void Update()
		{
			if(mode != Mode.ShowGroups)
			{
				return;
			}
			
			Vector3 currTouchPos;
			bool released;
			
			// A press (touch began or button down) on the shown group page starts a tap or a swipe;
			// the release (touch ended or button up) ends it.
			if(Input.touchCount > 0 && (Input.GetTouch(0).phase.Equals(TouchPhase.Began) || Input.GetTouch(0).phase.Equals(TouchPhase.Ended)))
			{
				currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				released = Input.GetTouch(0).phase.Equals(TouchPhase.Ended);
			}
			else if(Input.touchCount == 0 && (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)))
			{
				currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				released = Input.GetMouseButtonUp(0);
			}
			else return;
			
			Transform page = groupPages[currentPage - 1].transform;
			
			if(!released)
			{
				Rect r = new Rect(page.position.x - page.lossyScale.x * 0.5f,
				                  page.position.y - page.lossyScale.y * 0.5f,
				                  page.lossyScale.x, page.lossyScale.y);
				pressedOnPage = r.Contains(new Vector3(currTouchPos.x,currTouchPos.y,0));
				pressPos = currTouchPos;
				return;
			}
			
			if(!pressedOnPage)
			{
				return;
			}
			pressedOnPage = false;
			
			// Moved by more than a tenth of the page's width, it is a swipe: to the left turns to
			// the next page, to the right to the previous one. Otherwise it is a tap.
			float moved = currTouchPos.x - pressPos.x;
			if(Mathf.Abs(moved) > page.lossyScale.x * 0.1f)
			{
				currentPage = Mathf.Clamp(currentPage + (moved < 0 ? 1 : -1), 1, countPages);
				EnableGroupShowing(true);
			}
			else
			{
				EnableGroupShowing(false);
			}
		}
		
		/// <summary>
		/// True shows group page currentPage and hides the levels; false hides the groups and
		/// shows the levels of that group.
		/// </summary>
		public void EnableGroupShowing(bool showGroups)
		{
			for(int i = 0; i < groupPages.Count; i++)
			{
				groupPages[i].SetActive(showGroups && i == currentPage - 1);
				levelPages[i].SetActive(!showGroups && i == currentPage - 1);
			}
			
			mode = showGroups ? Mode.ShowGroups : Mode.ShowLevels;
		}
	}
} // namespace JalbeNor
