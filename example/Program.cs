using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. It starts the ad server stand-in, builds scene 0,
/// loads the menu, then runs frames and reads commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        AdServer server = AdServer.Start(0, args.Length > 0 ? args[0] : "admobinterstitial,adcolony,qualatrainterstitial", "10");
        Environment.SetEnvironmentVariable("STUB_WEB_HOST", "127.0.0.1:" + server.Port);
        Console.WriteLine("ad server stand-in on 127.0.0.1:" + server.Port);
        Player.LoadLevel(0, Scenes.Start);
        if (args.Length > 1 && args[1] == "windows")
        {
            Scenes.WindowsHost();
        }
        Player.Frame();
        Player.LoadLevel(1, Scenes.Menu);
        Player.Frame();

        string line;
        while (!Player.Quitting && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ');
            string rest = line.Trim().Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "run": Player.Run(float.Parse(rest)); break;
                case "click": Hold(rest); Release(); break;
                case "hold": Hold(rest); break;
                case "release": Release(); break;
                case "swipe": Swipe(rest.Substring(0, rest.Length - words[words.Length - 1].Length).Trim(), words[words.Length - 1] == "left" ? -1 : 1); break;
                case "press": Player.PressButton(rest); Player.Frame(); break;
                case "type": Player.Type(rest); Player.Frame(); break;
                case "send": Send(words); break;
                case "load": Player.LoadLevel(int.Parse(rest), Scenes.ByIndex(int.Parse(rest))); Player.Frame(); break;
                case "pause": Player.Pause(true); break;
                case "resume": Player.Pause(false); break;
                case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
                case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
                case "nofill": GoogleMobileAds.Api.AdRequest.NoFill = true; break;
                case "fill": GoogleMobileAds.Api.AdRequest.NoFill = false; break;
                case "screen": Console.WriteLine(string.Join(Environment.NewLine, Player.Screen())); break;
                case "quit": Player.Quit(); break;
                case "": break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        server.Stop();
    }

    /// <summary>Presses on the named object, through the camera whose view holds it.</summary>
    static void Hold(string name)
    {
        Vector3? point = Scenes.ScreenPoint(name);
        if (point == null)
        {
            Console.WriteLine("nothing on the screen is called " + name);
            return;
        }
        Player.MouseDown(point.Value);
        Player.Frame();
    }

    static void Release()
    {
        Player.MouseUp();
        Player.Frame();
    }

    /// <summary>Presses on the named object, moves the pointer a quarter of the screen's width that way (-1 left, 1 right), lets go.</summary>
    static void Swipe(string name, int way)
    {
        Hold(name);
        Player.MouseMove(Input.mousePosition + new Vector3(way * Screen.width / 4f, 0, 0));
        Player.Frame();
        Release();
    }

    /// <summary>
    /// send OBJECT MESSAGE [ARG]: OBJECT is the longest run of leading words that names an object;
    /// ARG is the object of that name if there is one.
    /// </summary>
    static void Send(string[] words)
    {
        GameObject receiver = null;
        int n = words.Length - 1;
        while (receiver == null && --n > 0)
        {
            receiver = GameObject.Find(string.Join(" ", words.Skip(1).Take(n)));
        }
        if (receiver == null)
        {
            Console.WriteLine("no object " + (words.Length > 1 ? words[1] : ""));
            return;
        }
        if (words.Length == n + 2)
        {
            receiver.SendMessage(words[n + 1]);
            return;
        }
        string text = string.Join(" ", words.Skip(n + 2));
        GameObject argument = GameObject.Find(text);
        receiver.SendMessage(words[n + 1], argument != null ? (object)argument : text);
    }
}
