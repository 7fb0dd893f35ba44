// Replacement for the score-flash add-on (ScoreFlash): messages pushed with PushLocal are drawn by
// OnGUI in turn, each for a second, in the middle of the screen. An empty message pushes out the
// ones still waiting.
using System.Collections.Generic;
using UnityEngine;

public class ScoreFlash : MonoBehaviour
{
    readonly Queue<string> messages = new Queue<string>();
    float shownSince = -1;

    public void PushLocal(string text) { PushLocal(text, Color.white); }

    public void PushLocal(string text, Color color)
    {
        if (string.Empty == text)
        {
            messages.Clear();
            shownSince = -1;
            return;
        }
        messages.Enqueue(text);
    }

    void Update()
    {
        if (messages.Count > 0 && shownSince >= 0 && Time.time >= shownSince + 1f)
        {
            messages.Dequeue();
            shownSince = -1;
        }
        if (messages.Count > 0 && shownSince < 0)
        {
            shownSince = Time.time;
        }
    }

    void OnGUI()
    {
        if (shownSince >= 0)
        {
            GUI.Label(new Rect(Screen.width / 2f - 150, Screen.height / 3f, 300, 60), messages.Peek());
        }
    }
}
