using UnityEngine;

namespace DraraDor 
{
  /// <summary>
  /// Use this class to create the Level Completed banner and set the right values.
  /// Based on the TestValues you will see in this class, you can set our own
  /// values and make a good decision about the design of the scene in which you
  /// want to present the banner. 
  /// </summary>
  public class TestValues : MonoBehaviour 
  {
    public GameObject levelCompletedPrefab;
    public Texture2D backgroundTex2D;

    public int stars = 2;
    public int score = 387;
    public float secondsCountPoints = 3.0f;
    public bool hasNewRecord;

    private GameObject levelCompletedGameObj;
    private Rect windowRect = new Rect(0, 0, 170, 100);
    private string _cmdName;

    #region MonoBehaviour Functions

    void Start()
    {
      levelCompletedGameObj = null;
    }

    void Create(bool success)
    {
      // Only one banner at a time; the old one is removed first.
      if(null != levelCompletedGameObj)
      {
        Delete();
      }

      // Written back to the fields: stars 0..3, score at least 0, count time 0.1..25 seconds.
      stars = Mathf.Clamp(stars, 0, 3);
      score = Mathf.Clamp(score, 0, System.Int32.MaxValue);
      secondsCountPoints = Mathf.Clamp(secondsCountPoints, 0.1f, 25.0f);

      // Set before Instantiate, so the new instance's Awake already sees these values.
      LevelCompleted.backgroundTexture = backgroundTex2D;
      LevelCompleted.stars = stars;
      LevelCompleted.score = score;
      LevelCompleted.secondsCountPoints = secondsCountPoints;
      LevelCompleted.needToCheckNewRecord = false;
      LevelCompleted.hasNewRecord = hasNewRecord;
      LevelCompleted.success = success;

      levelCompletedGameObj = Instantiate(levelCompletedPrefab) as GameObject;
    }

    void Delete()
    {
      if(null == levelCompletedGameObj)
      {
        return;
      }

      // Immediate, so the old banner is gone before Create instantiates the next one.
      DestroyImmediate(levelCompletedGameObj);
      levelCompletedGameObj = null;
    }

    void OnGUI()
    {
      windowRect = GUILayout.Window(5, windowRect, DebugWindow, "Level Completed");
    }
    #endregion //MonoBehaviour Functions

    void DebugWindow(int windowId)
    {
      GUILayout.BeginHorizontal();
      if (GUILayout.Button("Create Level Success", GUILayout.Width(155), GUILayout.Height(55)))
      {
        Create(true);
      }
      if (GUILayout.Button("Create Level Fail", GUILayout.Width(155), GUILayout.Height(55)))
      {
        Create(false);
      }
      GUILayout.EndHorizontal();

      // Last, so the buttons get clicks before the drag.
      GUI.DragWindow();
    }
  }
} // namespace DraraDor
