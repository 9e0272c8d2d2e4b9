// Does the engine's part for the scripts in src/: builds each scene's objects with the values their
// Inspector would hold, and runs one frame of 0.02 s per line of standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the scripts with a fixed frame order. Load builds a scene into GameObject.all, Run turns
/// one input line into input state and frames, and Frame sends the messages, moves rigidbodies and
/// applies a requested scene change at its end. All state is static, so a second Load wipes
/// everything the first one built.
/// </summary>
public static class Game
{
    /// <summary>
    /// Name of the loaded scene; Run prints a status line only while it is Blockout.
    /// </summary>
    public static string scene;
    /// <summary>
    /// Objects that have already had Start. It is cleared together with the scene, so each object
    /// of the new scene gets Start on its first frame.
    /// </summary>
    private static readonly HashSet<GameObject> started = new HashSet<GameObject>();

    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        // Quit is checked before reading, so once a script quits, no further line is read. For
        // example, "F" twice in Credits quits once.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Destroyed objects stay in GameObject.all, so this can return one. It still compares equal to
    /// null through Object's ==, which is how Live and Status treat it as gone. Returns null if no
    /// object has the name.
    /// </summary>
    public static GameObject Find(string name)
    {
        return GameObject.all.Find(o => o.name == name);
    }

    public static void Load(string name)
    {
        scene = name;
        // Old objects are dropped, not destroyed: their scripts get no further messages because
        // Send and Frame walk only this list. An unknown name leaves an empty scene.
        GameObject.all.Clear();
        started.Clear();
        switch (name)
        {
            case "MainMenu":
                new GameObject(name).AddComponent<MainMenuScript>();
                break;
            case "Story":
                new GameObject(name).AddComponent<StoryScript>().sceneToLoad = "Context";
                break;
            case "Context":
                new GameObject(name).AddComponent<ContextScriptts>().sceneToload = "Blockout";
                break;
            case "Credits":
            case "End":
                new GameObject(name).AddComponent<exitGame>();
                break;
            case "Blockout":
                BuildBlockout();
                break;
        }
    }

    /// <summary>
    /// The name doubles as the tag, and the collider is what Touch hands to the other object's
    /// trigger methods.
    /// </summary>
    private static GameObject Tagged(string name)
    {
        GameObject gameObject = new GameObject(name) { tag = name };
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // With worldPositionStays false, the new child keeps its zero local position, so it sits
        // exactly on the parent.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static void BuildBlockout()
    {
        Transform[] checkpoints = new Transform[6];
        for (int n = 1; n <= 6; n++)
        {
            GameObject checkpoint = Tagged("Checkpoint" + n);
            // Checkpoint n lies at z = 10·(n − 1): Checkpoint1 at 0, Checkpoint4 at 30,
            // Checkpoint6 at 50.
            checkpoint.transform.position = new Vector3(0f, 0f, 10f * (n - 1));
            checkpoint.AddComponent<Checkpoints>();
            checkpoints[n - 1] = checkpoint.transform;
        }
        Tagged("Fall");
        Tagged("Spike");
        Tagged("Wall");
        GameObject key = Tagged("Key");
        GameObject door = new GameObject("Door");
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();

        GameObject player = Tagged("Player");
        // The ball starts 0.5 above Checkpoint1, at (0, 0.5, 0).
        player.transform.position = checkpoints[0].position + new Vector3(0f, 0.5f, 0f);
        Rigidbody rb = player.AddComponent<Rigidbody>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.cameraTransform = camera.transform;
        controller.player = player.transform;
        controller.Checkpoint1 = checkpoints[0];
        controller.Checkpoint2 = checkpoints[1];
        controller.Checkpoint3 = checkpoints[2];
        controller.Checkpoint4 = checkpoints[3];
        controller.Checkpoint5 = checkpoints[4];
        controller.Checkpoint6 = checkpoints[5];
        CollisionForwarder ball = player.AddComponent<CollisionForwarder>();
        player.AddComponent<KeyCollect>().door = door;

        GameObject sprite = Child("Sprite", player);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<SpriteBillboard>();
        Animator animator = sprite.AddComponent<Animator>();
        StateMachine stateMachine = sprite.AddComponent<StateMachine>();
        // playerAnim is not public, so the Animator is set through reflection; the name must match
        // the field exactly.
        typeof(StateMachine).GetField("playerAnim", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(stateMachine, animator);
        stateMachine.rb = rb;
        stateMachine.particletrail = Child("Trail", player);
        stateMachine.Ball = ball;
        stateMachine.playerController = controller;
        // The forwarder and the state machine refer to each other, so both links are set after
        // both exist.
        ball.stateMachine = stateMachine;

        TVappear tv = new GameObject("TV").AddComponent<TVappear>();
        tv.key = key;
        tv.image1 = new GameObject("Screen1").AddComponent<Image>();
        tv.image2 = new GameObject("Screen2").AddComponent<Image>();
        GameObject exit = new GameObject("Exit");
        exit.AddComponent<Collider>();
        exit.AddComponent<endgame>();
    }

    /// <summary>
    /// Runs one line of input: keys, axes, events and a count of frames, as the README describes.
    /// </summary>
    public static void Run(string line)
    {
        int frames = 1;
        List<string> events = new List<string>();
        // Axes last only for this line's frames; an axis not named on the line reads 0.
        Input.axes.Clear();
        foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] axis = token.Split('=');
            if (axis.Length == 2)
            {
                // MouseX is renamed because a space-separated token cannot hold the space of the
                // Mouse X axis. Invariant culture makes "0.5" parse the same everywhere.
                Input.axes[axis[0] == "MouseX" ? "Mouse X" : axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            }
            else if (token.Contains(':'))
            {
                events.Add(token);
            }
            else if (token[0] == 'x')
            {
                // A token such as x50 sets the frame count; if several are given, the last one
                // wins.
                frames = int.Parse(token.Substring(1));
            }
            else if (Enum.TryParse(token, out KeyCode key))
            {
                Input.keysDown.Add(key);
            }
        }
        // Keys and events act only on the first frame of the line: "R x250" presses R once, then
        // runs 249 frames with no key. The loop stops as soon as a script quits.
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Frame(events);
            events.Clear();
            Input.keysDown.Clear();
        }
        // One status line is printed per input line, after all its frames; a line that loads
        // another scene prints none.
        if (scene == "Blockout")
        {
            Console.WriteLine(Status());
        }
    }

    private static void Frame(List<string> events)
    {
        // Start comes before FixedUpdate, so objects made by Load get Start on the first frame
        // after it.
        Send("Start");
        Send("FixedUpdate");
        foreach (GameObject gameObject in GameObject.all)
        {
            Rigidbody rb = gameObject.GetComponent<Rigidbody>();
            if (rb != null && gameObject.activeInHierarchy)
            {
                // Velocity is integrated once per frame: 10 units/s moves the ball 0.2 per frame.
                rb.position += rb.linearVelocity * Time.deltaTime;
            }
        }
        GameObject player = Find("Player");
        foreach (string e in events)
        {
            string[] parts = e.Split(':');
            GameObject other = Find(parts[1]);
            // Events naming a missing, destroyed or inactive object are dropped, such as enter:Key
            // once the key is gone.
            if (Live(player) && Live(other))
            {
                if (parts[0] == "hit")
                {
                    player.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
                }
                else
                {
                    // Any kind other than hit and enter, not just exit, sends OnTriggerExit.
                    Touch(player, other, parts[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
                }
            }
        }
        Send("Update");
        Send("LateUpdate");
        // The change waits for the end of the frame, so every Update and LateUpdate of the old
        // scene runs first. Later frames of the same line then run in the new scene.
        if (SceneManager.requested != null)
        {
            Console.WriteLine("Scene: " + SceneManager.requested);
            Load(SceneManager.requested);
            SceneManager.requested = null;
        }
    }

    /// <summary>
    /// Two objects start or stop overlapping: each one's scripts get the other's collider.
    /// </summary>
    public static void Touch(GameObject a, GameObject b, string message)
    {
        a.SendMessage(message, b.GetComponent<Collider>());
        b.SendMessage(message, a.GetComponent<Collider>());
    }

    private static bool Live(GameObject gameObject)
    {
        return gameObject != null && gameObject.activeInHierarchy;
    }

    // Start goes once to each object, before its first frame; destroyed and inactive objects get nothing.
    private static void Send(string message)
    {
        // The snapshot keeps the walk valid when a script creates objects; those get the message
        // from the next pass. Live is checked before the set, so an inactive object is not marked
        // and gets Start once it is active again.
        foreach (GameObject gameObject in GameObject.all.ToArray())
        {
            if (Live(gameObject) && (message != "Start" || started.Add(gameObject)))
            {
                gameObject.SendMessage(message);
            }
        }
    }

    private static string Status()
    {
        Rigidbody rb = Find("Player").GetComponent<Rigidbody>();
        Animator animator = Find("Sprite").GetComponent<Animator>();
        // Expects Player, Sprite and a main camera, which only Blockout builds. Speed has two
        // decimals, for example 4.00.
        string status = "ball " + rb.position + " speed " + rb.linearVelocity.magnitude.ToString("F2", CultureInfo.InvariantCulture)
            + " camera " + Camera.main.transform.position + " state";
        foreach (string state in new[] { "Idle", "Idle2", "Move", "Bump", "Pop" })
        {
            // Lists every animator bool that is true, in this fixed order.
            if (animator.GetBool(state))
            {
                status += " " + state;
            }
        }
        foreach (string name in new[] { "Trail", "Key", "Door", "Screen1", "Screen2" })
        {
            // A destroyed object prints off, since Find returns it and Live sees it as null.
            status += " " + name + (Live(Find(name)) ? " on" : " off");
        }
        return status;
    }
}
