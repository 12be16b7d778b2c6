// The example: does Unity's part for the game's scripts. It makes each scene's objects as plain
// code, as the scene files would, loads scene 0 (Main), runs the frames, and passes on the taps,
// trigger hits and other commands that it reads, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Example
{
    /// <summary>The active scene's objects, one per name, shared by every script that names it.</summary>
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Collects every message of a command; Frames hands the whole text back and empties it, so
    /// each call returns only its own lines.
    /// </summary>
    static readonly StringWriter output = new StringWriter();
    /// <summary>
    /// How many entries of Application.openedURLs have been printed, so that Frames prints each
    /// address once.
    /// </summary>
    static int urlsShown;
    /// <summary>
    /// Set by Make when a scene is built inside a frame, so that Frames runs one more frame for the
    /// new scripts' Start.
    /// </summary>
    static bool loaded;

    public static void Main()
    {
        Console.Write(Start());
        string line;
        // Reading stops at the end of input or as soon as a script has called Application.Quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Console.Write(Command(line));
    }

    /// <summary>Starts the game afresh at scene 0; returns what it printed.</summary>
    public static string Start()
    {
        // Clear destroys every object, the kept AdsManager too, and resets the clock; PlayerPrefs
        // are not cleared, so saved values carry over into a new Start.
        PlayerLoop.Clear();
        // The hook must be set before loading, since the scene is built inside PlayerLoop.Frame,
        // not by LoadScene.
        PlayerLoop.makeScene = Make;
        Application.openedURLs.Clear();
        Application.quitRequested = false;
        urlsShown = 0;
        // LoadScene only marks scene 0 as pending. Frames(1) runs the frame that builds it at its
        // end; loaded then forces a second frame, where the new scripts get Start.
        SceneManager.LoadScene(0);
        return Frames(1);
    }

    /// <summary>Carries out one command; returns what it printed.</summary>
    public static string Command(string line)
    {
        // A blank line gives no words and an empty verb: no branch matches and no "unknown
        // command" is printed, but one frame still runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        try
        {
            if (verb == "click" && words.Length == 2)
                Click(words[1]);
            else if (verb == "wait" && words.Length == 2)
                return Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / PlayerLoop.frameTime));
            else if ((verb == "enter" || verb == "leave") && words.Length == 2)
                Trigger(words[1], verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
            else if (verb == "set" && words.Length == 3 && (words[2] == "on" || words[2] == "off"))
                Set(words[1], words[2] == "on");
            else if (verb == "pref" && words.Length == 3)
                Pref(words[1], words[2]);
            else if (verb == "look" && words.Length == 1)
                Look();
            else if (words.Length > 0)
                output.WriteLine("unknown command: " + line);
            // Each command but look is followed by one frame, so that its effects (Start, a
            // pending scene load) show in the same reply; look runs none and changes nothing.
            return Frames(verb == "look" ? 0 : 1);
        }
        catch (Exception e)
        {
            // Exceptions thrown inside game scripts also land here with their own message, since
            // Click and Send invoke with DoNotWrapExceptions.
            output.WriteLine("error: " + e.Message);
            return Frames(0);
        }
    }

    // Runs that many frames, one more where a scene loaded in the last, so that its scripts have
    // started; then prints the addresses opened and the quit.
    static string Frames(int count)
    {
        // The loop goes past count while loaded is set. For Frames(1) with a scene pending: the
        // first frame builds the scene and sets loaded, and the second runs Start, for two frames
        // in all.
        for (int i = 0; i < count || loaded; i++)
        {
            loaded = false;
            PlayerLoop.Frame();
        }
        while (urlsShown < Application.openedURLs.Count)
            output.WriteLine("opened " + Application.openedURLs[urlsShown++]);
        if (Application.quitRequested)
            output.WriteLine("the game quits");
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    // A tap on the button wired to that public method; where the scene has an object named like
    // the method (the store's left and right arrows), that button must be showing.
    static void Click(string target)
    {
        // The target is "Type.Method". Anything without exactly one dot finds no type and is
        // reported as missing.
        string[] parts = target.Split('.');
        Type type = parts.Length == 2 ? typeof(Gameplay).Assembly.GetType(parts[0]) : null;
        Component script = type == null ? null : objects.Values.Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        // Only public instance methods that take no arguments can be clicked.
        MethodInfo method = script == null ? null : type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
        // Matched without regard to case against the method name. With no such object, only the
        // script's own object has to be active.
        GameObject button = objects.Values.FirstOrDefault(g => string.Equals(g.name, parts.Last(), StringComparison.OrdinalIgnoreCase));
        if (method == null)
            output.WriteLine("no " + target + " in this scene");
        else if (!script.gameObject.activeInHierarchy)
            output.WriteLine(script.gameObject.name + " is inactive");
        else if (button != null && !button.activeInHierarchy)
            output.WriteLine(button.name + " is hidden");
        else
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    static void Trigger(string name, string message)
    {
        // Find skips inactive objects, so a trigger that Hide switched off cannot be entered until
        // it is shown.
        GameObject trigger = GameObject.Find(name);
        // Only scene 2 tags an object "Player", so triggers fail in the other scenes.
        GameObject bus = GameObject.FindGameObjectWithTag("Player");
        if (trigger == null || bus == null)
            output.WriteLine(name + " is missing or inactive, or the scene has no bus");
        else
            trigger.SendMessage(message, bus.GetComponent<Collider>());
    }

    static void Set(string name, bool on)
    {
        GameObject gameObject;
        // Reads the dictionary rather than Find, so it also reaches inactive objects. SetActive
        // sends OnEnable or OnDisable, and Awake the first time.
        if (objects.TryGetValue(name, out gameObject))
            gameObject.SetActive(on);
        else
            output.WriteLine("no " + name + " in this scene");
    }

    static void Pref(string key, string value)
    {
        int number;
        // Digits are stored as an int, anything else as a string, and PlayerPrefs.GetString
        // returns "" for a key that holds an int.
        if (int.TryParse(value, out number))
            PlayerPrefs.SetInt(key, number);
        else
            PlayerPrefs.SetString(key, value);
    }

    static void Look()
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Only objects that still exist and are active in the hierarchy are listed; one hidden by
        // an inactive parent is left out.
        foreach (GameObject gameObject in objects.Values.Where(g => g && g.activeInHierarchy))
        {
            List<string> shows = new List<string>();
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            AudioSource audio = gameObject.GetComponent<AudioSource>();
            Animator animator = gameObject.GetComponent<Animator>();
            Rigidbody body = gameObject.GetComponent<Rigidbody>();
            if (text != null && text.text != "")
                shows.Add("\"" + text.text + "\"");
            if (image != null)
                shows.Add(image.enabled ? "fill " + image.fillAmount.ToString("0.###") : "hidden");
            if (audio != null && audio.isPlaying)
                shows.Add("playing");
            if (animator != null)
                shows.AddRange(animator.bools.Where(b => b.Value).Select(b => b.Key));
            if (body != null && body.isKinematic)
                shows.Add("kinematic");
            // Zero places and turns are left out to keep each line short.
            if (!Zero(gameObject.transform.position))
                shows.Add("at " + gameObject.transform.position);
            if (!Zero(gameObject.transform.eulerAngles))
                shows.Add("turned " + gameObject.transform.eulerAngles);
            output.WriteLine("  " + gameObject.name + (shows.Count > 0 ? ": " + string.Join(", ", shows) : ""));
        }
        AdsManager ads = AdsManager.Instance;
        output.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
        output.WriteLine("ads: banners " + string.Join(" ", ads.banners) + "; last ad " + ads.lastAd + (ads.rewardedVideoAsked ? "; rewarded video asked" : ""));
        // When both flags are set, the wheel wins over tilt.
        output.WriteLine("steering: " + (RCC_Settings.instance.useSteeringWheelForSteering ? "wheel" : RCC_Settings.instance.useAccelerometerForSteering ? "tilt" : "buttons"));
    }

    static bool Zero(Vector3 v)
    {
        return v.x == 0 && v.y == 0 && v.z == 0;
    }

    // The scene files: each scene's objects and scripts, with what starts inactive.
    static void Make(int index)
    {
        // Load has already destroyed the last scene's unkept roots, so the names start afresh.
        objects.Clear();
        loaded = true;
        // Every scene gets a "Click" object with an AudioSource.
        Get("Click").AddComponent<AudioSource>();
        // A destroyed AdsManager tests false, so after Start's Clear a new one is made. Otherwise
        // the one kept from an earlier load stays; its Awake, which sets Instance, only runs in
        // Load's Sync after Make returns.
        if (!AdsManager.Instance)
            new GameObject("AdsManager").AddComponent<AdsManager>();
        if (index == 0)
        {
            Script<Main>("Main");
            Store store = Script<Store>("Store_panel");
            for (int i = 1; i <= 4; i++)
                Script<Bus_Rotation>("bus" + i);
            // Wire runs before the parenting below because it makes the objects named after
            // Store's fields.
            Wire();
            // DeclaredOnly takes just Store's own public fields, not those it inherits.
            foreach (FieldInfo field in typeof(Store).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                object part = field.GetValue(store);
                if (part is Component || part is GameObject)
                    (part is Component ? ((Component)part).gameObject : (GameObject)part).transform.parent = store.transform;
            }
            // buy, price and nxtlock 2 to 4 go under the panel with the same number; Get makes any
            // that Wire did not.
            for (int i = 2; i <= 4; i++)
                foreach (string part in new[] { "buy", "price", "nxtlock" })
                    Get(part + i).transform.parent = Get("panel" + i).transform;
            // Hiding comes last. While loading, SetActive sends nothing, and Load's Sync
            // afterwards wakes only active scripts, so a hidden object's scripts get Awake the
            // first time it is shown.
            Hide(n => n == "exit_panel" || n == "setting_panel" || n == "Store_panel" || n == "station" || n == "soundOff" || n == "img_button" || n == "img_tilt" || n == "purchsepanel" || n == "failpanel");
        }
        if (index == 1)
        {
            Script<Levels>("Levels");
            Script<Loading>("loading");
            // Get returns the same object, so Loading and Loading1 share "loading".
            Script<Loading1>("loading");
            Get("img").AddComponent<Image>().fillAmount = 0;
            Get("img").transform.parent = Get("loading").transform;
            for (int i = 1; i <= 10; i++)
            {
                Get("text" + i).AddComponent<Text>().text = "Level " + i + ": pick up the riders at the stop and drop them at the station before the time runs out.";
                Get("text" + i).AddComponent<AudioSource>();
                Script<AutoTypeText>("text" + i);
            }
            Wire();
            // StartsWith("text") hides all ten texts, text1 to text10.
            Hide(n => n == "loading" || n == "instruction" || n.StartsWith("text"));
        }
        if (index == 2)
        {
            Script<Gameplay>("Gameplay");
            // The tag lets Trigger find the bus.
            Get("Player").tag = "Player";
            Get("Player").AddComponent<Rigidbody>();
            // This Collider is what Trigger passes to OnTriggerEnter and OnTriggerExit.
            Get("Player").AddComponent<Collider>();
            Script<Stop_Bus>("park_point");
            Script<Drop_passenger>("park_point_drop");
            Script<ParkPoint>("ParkPoint");
            Script<ParkPoint1>("ParkPoint1");
            Script<ParkPoint2>("ParkPoint2");
            Script<ParkPoint3>("ParkPoint3");
            Script<TrafficLight>("TrafficLight");
            Script<TrafficLight1>("TrafficLight1");
            Script<TrafficLight2>("TrafficLight2");
            Script<TrafficLight3>("TrafficLight3");
            TrafficLightGroup group = Script<TrafficLightGroup>("TrafficLightGroup");
            // Set before Wire, which leaves set fields alone; otherwise Wire would fill them with
            // objects named "pic" and "text".
            group.pic = Get("light_pic");
            group.text = Get("light_warning");
            Script<Door>("Door1");
            Script<Door>("Door2");
            Script<Minimap>("minimap").player = Get("Player").transform;
            Get("minimap").transform.position = new Vector3(0, 300, 0);
            Get("Tractor").transform.position = new Vector3(-120, 2, 40);
            Script<TractorPoint>("tractor_point");
            TimedObjectDestructor destructor = Script<TimedObjectDestructor>("effect");
            // The field is not public, so Wire would never fill it; reflection sets it to true by
            // name.
            typeof(TimedObjectDestructor).GetField("m_DetachChildren", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(destructor, true);
            Get("spark").transform.parent = Get("effect").transform;
            Wire();
            Hide(n => n.StartsWith("cam") || n.StartsWith("lvl") || n.StartsWith("civil_") || n.EndsWith("_red") || n.EndsWith("_yellow")
                || n == "enviorment" || n == "CompPanel" || n == "FailPanel" || n == "PausePanel" || n == "lowfuelbutton" || n == "horn"
                || n == "park_point_drop" || n == "soundOff" || n == "img_button" || n == "img_tilt" || n == "light_pic" || n == "light_warning");
        }
        // Load sets the active scene before it calls Make, so the new scene's name prints.
        output.WriteLine("scene " + SceneManager.GetActiveScene().name + " loaded");
    }

    /// <summary>
    /// One object per name: later calls with the same name return it rather than making another.
    /// </summary>
    static GameObject Get(string name)
    {
        GameObject gameObject;
        if (!objects.TryGetValue(name, out gameObject))
            objects[name] = gameObject = new GameObject(name);
        return gameObject;
    }

    static T Script<T>(string name) where T : MonoBehaviour
    {
        return Get(name).AddComponent<T>();
    }

    // Fills each script's empty public fields, as Unity does from the scene: with the object named
    // like the field, or that object's component of the field's type, or a blank clip.
    static void Wire()
    {
        // The ToArray snapshot lets Get add objects to the dictionary during the loop; objects
        // made here are not wired themselves.
        foreach (MonoBehaviour script in objects.Values.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()))
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Fields already set are left alone, and so is each value-type field, since its
                // boxed value is never null.
                if (field.GetValue(script) != null)
                    continue;
                // Each empty clip field gets its own new blank clip.
                if (field.FieldType == typeof(AudioClip))
                    field.SetValue(script, new AudioClip());
                else if (field.FieldType == typeof(GameObject))
                    field.SetValue(script, Get(field.Name));
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                    field.SetValue(script, Get(field.Name).GetComponent(field.FieldType) ?? Get(field.Name).AddComponent(field.FieldType));
            }
    }

    static void Hide(Func<string, bool> inactive)
    {
        // While loading, SetActive sends no messages; Load's Sync afterwards leaves these objects'
        // scripts asleep.
        foreach (GameObject gameObject in objects.Values.Where(g => inactive(g.name)))
            gameObject.SetActive(false);
    }
}
