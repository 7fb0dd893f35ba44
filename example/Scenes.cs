/*
 * Builds each scene by hand out of plain game objects and game components, in place of loaded
 * scene files. ByIndex maps a scene number to its builder. Each builder creates objects with Make,
 * Shown or MakeCamera, then fills the public fields of the game components that link them
 * together. Scene 0 sets up the global settings, the ad objects and the Game receiver; the
 * receiver and the quit controller are kept across loads. WindowsHost can be run after scene 0 to
 * answer the ad player's Windows events. ScreenPoint lets a host find where a built object appears
 * on screen.
 */
using System;
using System.Collections.Generic;
using BelvoNex;
using DraraDor;
using GoogleMobileAds.Api;
using JalbeNor;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The scenes as the engine would load them: 0 the start with the ad objects, 1 the menu, 2 the
/// level. Art is a blank placeholder: a 1x1 texture with a name. Pass a build method to
/// Player.LoadLevel, which wakes the objects once the scene is built.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each call builds a new array of the three builders and picks one: 0 gives Start, 1 Menu and
    /// 2 Level. Any other index throws IndexOutOfRangeException. The method is returned, not run.
    /// </summary>
    public static Action ByIndex(int index)
    {
        return new Action[] { Start, Menu, Level }[index];
    }

    /// <summary>Where the named object is on the screen, through the camera whose view holds it; null when none does.</summary>
    public static Vector3? ScreenPoint(string name)
    {
        // GameObject.Find gives the first active object with exactly that name. When none exists,
        // the camera list is empty and the method falls through to null.
        GameObject target = GameObject.Find(name);
        // The cast to Camera[] works because FindObjectsOfType creates its result with the element
        // type it is given. Cameras are tried in the order found, so where two views hold the
        // point, the first camera wins.
        foreach (Camera cam in target == null ? new Camera[0] : (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
        {
            Vector3 p = cam.WorldToScreenPoint(target.transform.position);
            // Only points inside the screen count, so x equal to Screen.width is already outside.
            // For example, with Screen.height 600 and orthographicSize 5, one unit is 60 pixels.
            // The Move Forward button at y 98, seen through the level's GUI camera at y 100, then
            // lands at y 300 - 120 = 180.
            if (p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height)
            {
                return p;
            }
        }
        return null;
    }

    static Texture2D Art(string name)
    {
        // Every placeholder is a new texture; only its name tells one piece of art from another.
        return new Texture2D(1, 1) { name = name };
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, and setting a parent keeps the world position.
        // The position given is therefore always a world position, not one relative to the parent.
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    /// <summary>An object with a renderer showing a placeholder texture of its name, scaled to its size.</summary>
    static GameObject Shown(string name, Vector3 position, float width, float height, Transform parent = null)
    {
        GameObject go = Make(name, position, parent);
        // Scale is set after parenting, so width and height are relative to the parent's scale; z
        // stays 1.
        go.transform.localScale = new Vector3(width, height, 1);
        // Each object gets its own material and texture, both named after the object, so no two
        // renderers share one.
        go.AddComponent<Renderer>().sharedMaterial = new Material { name = name, mainTexture = Art(name) };
        return go;
    }

    static Camera MakeCamera(string name, Vector3 position, bool orthographic, Transform parent = null)
    {
        Camera cam = Make(name, position, parent).AddComponent<Camera>();
        cam.orthographic = orthographic;
        return cam;
    }

    // ---------------------------------------------------------------- scene 0: start and ads

    /// <summary>Receives the answers of the ad player, as the game does; kept across scenes.</summary>
    public class Game : MonoBehaviour
    {
        /// <summary>
        /// Holds one entry per report, in the order the reports arrive; nothing here ever clears
        /// it.
        /// </summary>
        public readonly List<bool> answers = new List<bool>();

        void Awake()
        {
            // Keeps this object when later scenes load, so the answers gathered in scene 0 stay
            // readable in the menu and the level.
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// This method is private and not called in this file, so it is reached by name, as
        /// SendMessage does. Each call records whether the ad was seen and logs it.
        /// </summary>
        void QualatraVideoAdFinished(bool adSeen)
        {
            answers.Add(adSeen);
            Debug.Log("Game: QualatraVideoAdFinished(" + adSeen + ")");
        }
    }

    public static void Start()
    {
        GlobalVariables global = Make("_KC Global Variable - do not destroy", Vector3.zero).AddComponent<GlobalVariables>();
        global.appName = "example.game";
        global.global_app_build_id = "example_android";
        global.ownApps = "example.other";
        // A family app: no ad network is set up before the player gives a year of birth.
        global.familyApp = true;
        global.ageVerification = true;

        GameObject ads = Make("AdPlayer", Vector3.zero);
        AdPlayer adPlayer = ads.AddComponent<AdPlayer>();
        // The three ad sources, in the order they are handed to the ad player.
        adPlayer.adOrder = new string[] { "admobinterstitial", "adcolony", "qualatrainterstitial" };
        adPlayer.blackTexture = Art("black");
        adPlayer.AdmobIncentiveActive = true;
        adPlayer.QualatraNoConnectionActive = true;
        // Both house-ad screens are children of the AdPlayer object, each with its own placeholder
        // image.
        Make("Qualatra Interstitial", Vector3.zero, ads.transform).AddComponent<qualatraInterstitial>().interstitialImage = Art("house_ad_1");
        Make("Qualatra No Connection", Vector3.zero, ads.transform).AddComponent<qualatraNoConnection>().noConnectionImage = Art("no_connection");

        GameObject manager = Make("QualatraAdsManager", Vector3.zero);
        manager.AddComponent<QualatraAdsManager>();
        // The banner hangs under the ads manager, carries one id per store and is placed at the
        // bottom of the screen.
        QualatraAdMobAndroidIOSAdapter banner = Make("AdMob Banner", Vector3.zero, manager.transform).AddComponent<QualatraAdMobAndroidIOSAdapter>();
        banner.adMobPublisherId = "banner-android";
        banner.adMobPublisherIdAmazon = "banner-amazon";
        banner.adMobPublisherIdSamsung = "banner-samsung";
        banner.adMobPublisherIdHuawei = "banner-huawei";
        banner.adMobPublisherIdIOS = "banner-ios";
        banner.placement = AdPosition.Bottom;

        // The game's back-button controller: the ad player hides it while its own screens show.
        UnityEngine.Object.DontDestroyOnLoad(Make("QuitController", Vector3.zero));
        Make("Game", Vector3.zero).AddComponent<Game>();
    }

    /// <summary>
    /// What the app that hosts the game does on Windows: it loads the video ad the ad player asks
    /// for, shows it over the paused game and reports its close. Joined to scene 0 by `windows`.
    /// </summary>
    public static void WindowsHost()
    {
        // Needs an active object named QualatraVideoAds with an AdPlayer when this runs. If Find
        // gives null, GetComponent throws NullReferenceException before any handler is set.
        AdPlayer ads = GameObject.Find("QualatraVideoAds").GetComponent<AdPlayer>();
        ads.RequestWindowsInterstitialEvent = arg =>
        {
            Console.WriteLine("[Windows] load video ad");
            // Loading finishes one frame later: readiness is set through Player.NextFrame, not at
            // once inside the request.
            Player.NextFrame(() => ads.InterstitialWindowsReady = true);
        };
        ads.ShowWindowsInterstitialEvent = arg =>
        {
            Console.WriteLine("[Windows] show video ad");
            // The game stays paused for one frame while the ad shows. On the next frame the close
            // is reported first and only then is the game resumed, so the ad player gets the
            // result while the game is still paused.
            Player.Pause(true);
            Player.NextFrame(() =>
            {
                ads.InterstitialStatusResult("closed");
                Player.Pause(false);
            });
        };
        // Closing only logs; the close itself is reported from the show handler.
        ads.CloseWindowsInterstitialEvent = arg => Console.WriteLine("[Windows] close video ad");
    }

    // ---------------------------------------------------------------- scene 1: menu

    public static void Menu()
    {
        Camera cam = MakeCamera("GUI Camera", new Vector3(0, 0, -10), true);
        // Tagged so Camera.main finds it; it is the only camera in this scene.
        cam.tag = "MainCamera";

        LevelManager levels = Make("Level Manager", Vector3.zero).AddComponent<LevelManager>();
        // Two groups are built. groupPages and levelPages are filled in step, so index i of each
        // belongs to the same group. Each group has three level buttons at x = -4 + 2 * level,
        // that is -2, 0 and 2.
        for (int group = 1; group <= 2; group++)
        {
            levels.groupPages.Add(Shown("Group " + group, Vector3.zero, 6, 4));
            GameObject list = Make("Levels of Group " + group, Vector3.zero);
            for (int level = 1; level <= 3; level++)
            {
                Shown("Level " + group + "-" + level, new Vector3(-4 + 2 * level, 0, 0), 1.5f, 1.5f, list.transform);
            }
            levels.levelPages.Add(list);
        }

        Shown("Back To Groups", new Vector3(-7, 4, 0), 1.5f, 1).AddComponent<BackToGroups>();
        Make("Quit Menu", Vector3.zero).AddComponent<quitMenu>();

        // A template: it is switched off before LevelCompleted is added, and TestValues only holds
        // a reference to it. Copies made with Instantiate come out active.
        GameObject prefab = Make("Level Completed", Vector3.zero);
        prefab.SetActive(false);
        prefab.AddComponent<LevelCompleted>();
        TestValues values = Make("Test Values", Vector3.zero).AddComponent<TestValues>();
        values.levelCompletedPrefab = prefab;
        values.backgroundTex2D = Art("banner_background");
    }

    // ---------------------------------------------------------------- scene 2: level

    static GameObject Follower(string name, Vector3 position)
    {
        // Each follower has the Follower tag, a body, a collider and ViralFollower, plus a child
        // model with FollowerAnimationEvents. The prefab at the end of Level is built the same
        // way.
        GameObject follower = Shown(name, position, 1, 1);
        follower.tag = "Follower";
        follower.AddComponent<Rigidbody>();
        follower.AddComponent<Collider>();
        follower.AddComponent<ViralFollower>();
        Shown(name + " Model", position, 1, 1, follower.transform).AddComponent<FollowerAnimationEvents>();
        return follower;
    }

    public static void Level()
    {
        // The leader with its camera, the camera's two views, and the user's model.
        GameObject leader = Shown("Leader", Vector3.zero, 1, 1);
        leader.AddComponent<Rigidbody>();
        leader.AddComponent<Collider>();
        ViralLeader viral = leader.AddComponent<ViralLeader>();
        // The camera is a child of the leader at (0, 3, -6), behind and above it, so it moves with
        // the leader. The Player tag goes on the camera's object, not on the leader.
        viral.cameraTransform = MakeCamera("Leader Camera", new Vector3(0, 3, -6), false, leader.transform).transform;
        viral.cameraTransform.tag = "Player";
        // The back view sits where the camera starts, tilted 20 degrees about x. The top view is
        // 12 units above the leader and turned 90 degrees about x to look down.
        Transform back = Make("Camera View Back", new Vector3(0, 3, -6), leader.transform).transform;
        back.rotation = Quaternion.Euler(20, 0, 0);
        Transform top = Make("Camera View Top", new Vector3(0, 12, 0), leader.transform).transform;
        top.rotation = Quaternion.Euler(90, 0, 0);
        viral.userObject = Shown("User", Vector3.zero, 1, 1, leader.transform);
        viral.userObject.AddComponent<Animation>();
        // The agent walks the leader through three points 25 to 30 units ahead; it is created
        // after NavMeshAgentTarget and then assigned to it.
        NavMeshAgentTarget walk = leader.AddComponent<NavMeshAgentTarget>();
        walk.navMeshAgent = leader.AddComponent<NavMeshAgent>();
        walk.targets = new Transform[]
        {
            Make("Target 1", new Vector3(0, 0, 25)).transform,
            Make("Target 2", new Vector3(5, 0, 25)).transform,
            Make("Target 3", new Vector3(5, 0, 30)).transform,
        };

        // The GUI, seen through its own camera away from the level.
        Camera cam = MakeCamera("GUI Camera", new Vector3(100, 100, -10), true);
        // This GUI camera is the level's only MainCamera; the leader's camera is tagged Player
        // instead, and viral.cam points here.
        cam.tag = "MainCamera";
        viral.cam = cam;
        string[] moves = { "Move Forward", "Move Back", "Turn Left", "Turn Right" };
        // The move buttons form a cross 7 units left of the camera centre. Forward is at y 98 and
        // back at y 96; left and right are at x 91.7 and 94.3 on y 97.
        Vector3[] places = { new Vector3(93, 98, 0), new Vector3(93, 96, 0), new Vector3(91.7f, 97, 0), new Vector3(94.3f, 97, 0) };
        for (int i = 0; i < 4; i++)
        {
            // The button kind is the loop index cast to the enum, so the enum's values 0 to 3 must
            // match the order of moves.
            Shown(moves[i], places[i], 1.2f, 1.2f).AddComponent<MoveTurnButton>().moveTurnType = (MoveTurnButton.MOVE_TURN_TYPE)i;
        }
        // The view and music buttons both get the same GUI camera; the view button also gets the
        // two camera views made with the leader.
        MenuViewChange view = Shown("View Button", new Vector3(107.5f, 103.5f, 0), 1.2f, 1.2f).AddComponent<MenuViewChange>();
        view.cam = cam;
        view.cameraViewBack = back;
        view.cameraViewTop = top;
        Shown("Music Button", new Vector3(106, 103.5f, 0), 1.2f, 1.2f).AddComponent<MusicChangeButton>().cam = cam;
        for (int i = 0; i < 3; i++)
        {
            // Three icons one unit apart, at x 99, 100 and 101; jewelIndex is again the loop index
            // cast to its enum.
            GameObject icon = Shown("Jewel Icon " + (i + 1), new Vector3(99 + i, 104.3f, 0), 0.8f, 0.8f);
            icon.AddComponent<JewelCounter>().jewelIndex = (JewelCounter.JewelIndex)i;
        }
        FollowerTypeTask task = Make("Follower Task", new Vector3(92, 104, 0)).AddComponent<FollowerTypeTask>();
        // The four task signs share one place and are children of the task object.
        task.anyFollower = Shown("Task Any Follower", new Vector3(92, 104, 0), 2, 1, task.transform);
        task.redFollower = Shown("Task Red Follower", new Vector3(92, 104, 0), 2, 1, task.transform);
        task.greenFollower = Shown("Task Green Follower", new Vector3(92, 104, 0), 2, 1, task.transform);
        task.blueFollower = Shown("Task Blue Follower", new Vector3(92, 104, 0), 2, 1, task.transform);

        // The tutorial, with its own camera: it is kept across scenes.
        GameObject tutorial = Make("Tutorial", new Vector3(200, 200, 0));
        TutorialController tutor = tutorial.AddComponent<TutorialController>();
        // The tutorial has its own camera at (200, 200), far from the level and the GUI. Its
        // background sits at z 1, behind the view and the button at z 0 as seen from the camera at
        // z -10.
        tutor.cam = MakeCamera("Tutorial Camera", new Vector3(200, 200, -10), true, tutorial.transform);
        tutor.backgroundTutorial = Shown("Tutorial Background", new Vector3(200, 200, 1), 17, 10, tutorial.transform).GetComponent<Renderer>();
        tutor.viewTutorial = Shown("Tutorial View", new Vector3(200, 200.5f, 0), 10, 6, tutorial.transform).GetComponent<Renderer>();
        tutor.buttonTutorial = Shown("Tutorial Button", new Vector3(205, 196.5f, 0), 2, 1, tutorial.transform).GetComponent<Renderer>();
        tutor.scoreFlash = Make("Tutorial Flash", new Vector3(200, 200, 0), tutorial.transform).AddComponent<ScoreFlash>();
        // Only level 1 has tutorial pages, two of them.
        tutor.tutorialLevels.Add(new TutorialLevel { levelNumber = 1, textures = new Texture2D[] { Art("tutorial_move"), Art("tutorial_gather") } });

        LevelConstructor constructor = Make("Level Constructor", Vector3.zero).AddComponent<LevelConstructor>();
        constructor.levelNumber = 1;
        constructor.redFollower = true;
        // The level has its own ScoreFlash, separate from the tutorial's.
        constructor.scoreFlash = Make("Level Flash", Vector3.zero).AddComponent<ScoreFlash>();

        // Along the path ahead of the leader: two free followers, then three jewels; a dancer beside it.
        Follower("Follower 1", new Vector3(0, 0, 4));
        // Free followers stand at z 4 and 7; the jewels follow at z = 7 + 3i, that is 10, 13 and
        // 16.
        Follower("Follower 2", new Vector3(0, 0, 7));
        for (int i = 1; i <= 3; i++)
        {
            GameObject jewel = Shown("Jewel " + i, new Vector3(0, 0, 7 + 3 * i), 1, 1);
            jewel.AddComponent<Collider>();
            GameObject effect = Shown("Jewel " + i + " Effect", jewel.transform.position, 1, 1, jewel.transform);
            // Each jewel's effect is a child that starts inactive and is handed to Jewel as
            // collectEffect.
            effect.SetActive(false);
            jewel.AddComponent<Jewel>().collectEffect = effect;
        }
        GameObject dancer = Shown("Dancer", new Vector3(1.5f, 0, 20), 1, 1);
        // The dancer stands 1.5 units to the side at z 20, tagged Breaker, with a collider and an
        // animation; ViralBreakingForce is pointed at its own object.
        dancer.tag = "Breaker";
        dancer.AddComponent<Collider>();
        dancer.AddComponent<Animation>();
        dancer.AddComponent<ViralBreakingForce>().dancer = dancer;

        // The bonus pickups in a lane of their own.
        string[] bonuses = { "Disco Ball", "Tickets", "Chronometer", "Drink", "Hamburger", "Surprise" };
        for (int i = 0; i < bonuses.Length; i++)
        {
            // Pickups sit at x -5 and z = 5 + 3i, from 5 to 20. bonusType is the index into
            // bonuses, so the order of that list decides each pickup's type.
            GameObject pickup = Shown(bonuses[i], new Vector3(-5, 0, 5 + 3 * i), 1, 1);
            pickup.AddComponent<Collider>();
            pickup.AddComponent<SpecialPoints>().bonusType = i;
        }

        // A follower made far behind at z -50 and switched off, then given to the spawner as its
        // template.
        GameObject prefab = Follower("Follower Prefab", new Vector3(0, 0, -50));
        prefab.SetActive(false);
        Make("Spawner", new Vector3(5, 0, 0)).AddComponent<ViralSpawner>().followerPrefab = prefab;

        Shown("Start Sign", new Vector3(0, 2, 2), 2, 1).AddComponent<EnableDisable>();
        Shown("Billboard", new Vector3(3, 2, 8), 2, 2).AddComponent<CameraFacing>();

        AudioController audio = Make("Audio Controller", Vector3.zero).AddComponent<AudioController>();
        // Two categories; each audio item carries only a name.
        audio.AudioCategories = new AudioCategory[]
        {
            Category("Game Music", "Music 1", "Music 2"),
            Category("Sounds", "Coin Magic", "Positive", "Negative", "Pulse Meter 123", "Pulse Meter GO"),
        };
        // The playlist names the two items of the Game Music category.
        audio.musicPlaylist = new string[] { "Music 1", "Music 2" };
    }

    static AudioCategory Category(string name, params string[] items)
    {
        // Array.ConvertAll gives one AudioItem per name, in order, with only Name set; an empty
        // list gives an empty array.
        return new AudioCategory { Name = name, AudioItems = Array.ConvertAll(items, item => new AudioItem { Name = item }) };
    }
}
