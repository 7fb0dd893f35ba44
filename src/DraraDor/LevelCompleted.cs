using UnityEngine;

namespace DraraDor 
{
  /// <summary>
  /// The Level Completed banner. Its values are set on the class before the prefab is
  /// instantiated, and read when the banner wakes: the background, a success or a failure title,
  /// the stars, the score counting up from 0, and "new record".
  /// </summary>
  public class LevelCompleted : MonoBehaviour 
  {
    public static Texture2D backgroundTexture;
    public static int stars;
    public static int score;
    public static float secondsCountPoints;
    public static bool needToCheckNewRecord;
    public static bool hasNewRecord;
    public static bool success;

    private Texture2D _background;
    private int _stars;
    private int _score;
    private float _secondsCountPoints;
    private bool _hasNewRecord;
    private bool _success;
    private float _startTime;

    #region MonoBehaviour Functions

    void Awake()
    {
      _background = backgroundTexture;
      _stars = stars;
      _score = score;
      _secondsCountPoints = secondsCountPoints;
      _hasNewRecord = hasNewRecord;
      _success = success;
      _startTime = Time.time;
    }

    void OnGUI()
    {
      GUI.DrawTexture(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 150, 400, 300), _background);
      GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 130, 200, 30), _success ? "LEVEL COMPLETED" : "LEVEL FAILED");
      GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 80, 200, 30), "Stars: " + _stars + " of 3");

      // The score counts up from 0 and reaches its value after secondsCountPoints.
      int shownScore = Mathf.RoundToInt(Mathf.Lerp(0, _score, (Time.time - _startTime) / _secondsCountPoints));
      GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 30, 200, 30), "Score: " + shownScore);

      if(_hasNewRecord)
      {
        GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 20, 200, 30), "NEW RECORD!");
      }
    }
    #endregion //MonoBehaviour Functions
  }
} // namespace DraraDor
