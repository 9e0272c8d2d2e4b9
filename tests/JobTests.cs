using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game, run as a user runs it: the example's scenes, one input line a frame line.
/// </summary>
public class JobTests
{
    private static StringWriter Capture()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Error output goes to the same writer, so LogError text shows up in the returned string
        // too.
        Console.SetError(output);
        return output;
    }

    // Starts the example in the scene with these input lines and returns all that it printed.
    private static string Play(string scene, params string[] lines)
    {
        StringWriter output = Capture();
        // The trailing newline ends the last line, so ReadLine returns every line and then null.
        Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
        // The quit flag is static; a test that quit would otherwise end the next run before its
        // first line.
        Application.quitRequested = false;
        Game.Main(new[] { scene });
        return output.ToString();
    }

    // The level's status lines, one after each input line.
    private static string[] Statuses(string output)
    {
        // Only Blockout prints lines starting with "ball ", one per input line, so index i is the
        // state after line i.
        return output.Split('\n').Where(line => line.StartsWith("ball ")).ToArray();
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Passes when the two vectors are less than 0.01 apart.
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// These are looked up on each access, so they follow the objects of whichever scene is loaded
    /// at that time.
    /// </summary>
    private static Transform Ball => Game.Find("Player").transform;
    private static Rigidbody BallBody => Game.Find("Player").GetComponent<Rigidbody>();
    private static Transform CameraTransform => Game.Find("Main Camera").transform;

    [Theory]
    [InlineData("Space", "Blockout")]
    [InlineData("C", "Credits")]
    [InlineData("T", "Story")]
    public void MainMenuKeysLoadTheirScenes(string key, string scene)
    {
        string output = Play("MainMenu", key);

        // The script's log comes first, then the example's own Scene line once the frame ends.
        Assert.Contains("Loading scene: " + scene + "\nScene: " + scene, output);
        Assert.Equal(scene, Game.scene);
        // Blockout has no object named after it, so the player stands in.
        Assert.NotNull(Game.Find(scene == "Blockout" ? "Player" : scene));
    }

    [Fact]
    public void StorySpaceLoadsContext()
    {
        Assert.Contains("Loading scene: Context\nScene: Context", Play("Story", "Space"));
        Assert.Equal("Context", Game.scene);
    }

    [Fact]
    public void ContextSpaceLoadsBlockout()
    {
        Assert.Contains("Loading scene: Blockout\nScene: Blockout", Play("Context", "Space"));
        Assert.Equal("Blockout", Game.scene);
    }

    [Fact]
    public void StoryAndContextWithNoSceneNameLogTheErrorAndLoadNothing()
    {
        // Load and Run are called directly so the scene name can be emptied after Load fills it
        // in; both an empty string and null must be refused.
        StringWriter output = Capture();
        Game.Load("Story");
        Game.Find("Story").GetComponent<StoryScript>().sceneToLoad = "";
        Game.Run("Space");
        Assert.Equal("Story", Game.scene);
        Game.Load("Context");
        Game.Find("Context").GetComponent<ContextScriptts>().sceneToload = null;
        Game.Run("Space");
        Assert.Equal("Context", Game.scene);

        // Splitting on the message gives one more piece than it has occurrences, so this asserts
        // exactly two.
        Assert.Equal(2, output.ToString().Split("Scene to load is not set in the Inspector!").Length - 1);
        Assert.DoesNotContain("Loading scene", output.ToString());
    }

    [Fact]
    public void FInCreditsQuitsTheGame()
    {
        // The second F is never read, since Main stops once the game quits.
        string output = Play("Credits", "F", "F");

        Assert.Single(output.Split("Quitting the game...").Skip(1));
    }

    [Fact]
    public void AxesPushTheBallAlongTheCamerasFlatForwardAndRight()
    {
        // 50 frames are 1 s; 7.07 ≈ 10·cos 45°, a speed of 10 split evenly between x and z.
        Play("Blockout", "Horizontal=1 Vertical=1 x50");

        AssertNear(new Vector3(7.07f, 0f, 7.07f), BallBody.linearVelocity);
        Assert.True(Ball.position.z > 1f && Ball.position.x > 1f);
    }

    [Fact]
    public void PushFollowsTheCameraAndStopsWhileFallen()
    {
        // After the camera turns, the 50 pushed frames end with velocity (10, 0, 0) along +x, and
        // the 10 frames after the fall add nothing.
        Play("Blockout", "MouseX=1 x45", "Vertical=1 x50", "enter:Fall", "Vertical=1 x10");

        AssertNear(new Vector3(10f, 0f, 0f), BallBody.linearVelocity);
    }

    [Fact]
    public void CameraOrbitsTheSpriteAndEasesItsHeight()
    {
        // Cursor state is static and may have been left locked by an earlier test.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Play("Blockout", "MouseX=1 x45");

        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Vector3 sprite = Game.Find("Sprite").transform.position;
        AssertNear(sprite + new Vector3(-2.5f, 1f, 0f), CameraTransform.position);
        AssertNear((sprite - CameraTransform.position).normalized, CameraTransform.forward);

        PlayerController controller = Game.Find("Player").GetComponent<PlayerController>();
        // Each Run of 100 frames is 2 s; the third argument compares to three decimals.
        Game.Run("Vertical=1 x100");
        Assert.Equal(-0.3f, controller.cameraOffset.y, 3);
        Game.Run("Vertical=-1 x100");
        Assert.Equal(1.7f, controller.cameraOffset.y, 3);
        Game.Run("x100");
        Assert.Equal(1f, controller.cameraOffset.y, 3);
    }

    [Fact]
    public void FallRespawnsAtTheCheckpointReachedWhileTheCameraWatches()
    {
        StringWriter output = Capture();
        Game.Load("Blockout");
        Game.Find("Checkpoint1").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Game.Run("Vertical=1 x20");
        // Checkpoint3 is at z 20, the respawn point checked below.
        Game.Run("enter:Checkpoint3");
        Vector3 camera = CameraTransform.position;
        // During the fall, the camera holds its place but keeps looking at the ball.
        Game.Run("enter:Fall MouseX=1 x10");

        AssertNear(camera, CameraTransform.position);
        AssertNear((Ball.position - camera).normalized, CameraTransform.forward);
        // 240 frames after the fall, the ball has not respawned yet; after 250 frames (5 s), it is
        // back on Checkpoint3 and at rest.
        Game.Run("x230");
        Assert.True(Ball.position.z > 10f);
        Game.Run("x10");
        AssertNear(new Vector3(0f, 0.5f, 20f), Ball.position);
        AssertNear(Vector3.zero, BallBody.linearVelocity);
        AssertNear(Vector3.right, Ball.forward);
    }

    [Fact]
    public void RespawnGoesToTheHighestCheckpointReachedAndRStartsIt()
    {
        // Checkpoint4 at z 30 stays the respawn point, although Checkpoint2 was entered later.
        Play("Blockout", "enter:Checkpoint4", "enter:Checkpoint2", "enter:Fall x250");
        AssertNear(new Vector3(0f, 0.5f, 30f), Ball.position);

        Game.Run("Alpha1");
        // After Alpha1 moves the ball, R respawns it at the same z 30.
        Game.Run("R x250");
        AssertNear(new Vector3(0f, 0.5f, 30f), Ball.position);
    }

    [Fact]
    public void NumberKeysTeleportWithoutMarkingTheCheckpointReached()
    {
        // Alpha5 puts the ball on Checkpoint5 at z 40, but the later fall respawns it at
        // Checkpoint1.
        Play("Blockout", "Alpha5");
        AssertNear(new Vector3(0f, 0.5f, 40f), Ball.position);

        Game.Run("enter:Fall x250");
        AssertNear(new Vector3(0f, 0.5f, 0f), Ball.position);
    }

    [Fact]
    public void StateFollowsTheBallWithOneBoolAndTheTrailWhileFast()
    {
        string output = Play("Blockout", "", "Vertical=1 x20", "Vertical=1 x25");

        string[] statuses = Statuses(output);
        // The empty line runs one frame with no input.
        Assert.EndsWith("state Idle Trail off Key on Door on Screen1 off Screen2 off", statuses[0]);
        // After 20 pushed frames (0.4 s), the speed reads 4.00.
        Assert.Contains("speed 4.00", statuses[1]);
        Assert.Contains("state Move Trail on", statuses[1]);
        Assert.Contains("state Move Trail on", statuses[2]);
        Assert.DoesNotContain("Move\nIdle", output);
        // 46 is the 1 + 20 + 25 frames, so one Idle or Move line is printed per frame, and Move
        // never turns back to Idle while the ball is pushed.
        Assert.Equal(46, output.Split('\n').Count(line => line == "Idle" || line == "Move"));
    }

    [Fact]
    public void StillBallTurnsIdle2AfterAbout4Point9Seconds()
    {
        // 240 frames are 4.8 s and 250 frames are 5.0 s, bracketing the switch to Idle2.
        string[] statuses = Statuses(Play("Blockout", "x240", "x10"));

        Assert.Contains("state Idle Trail", statuses[0]);
        Assert.Contains("state Idle2 Trail", statuses[1]);
    }

    [Fact]
    public void WallHitBumpsForAbout0Point4Seconds()
    {
        // The hit is the second frame. statuses[2] follows 17 more frames, still Bump, and
        // statuses[3] follows 20 more, back to Idle. The last line hits the wall while moving,
        // which must end in Move.
        string output = Play("Blockout", "", "hit:Wall", "x17", "x3", "Vertical=1 x10", "hit:Wall Vertical=1 x25");

        string[] statuses = Statuses(output);
        Assert.Contains("state Bump Trail", statuses[1]);
        Assert.Contains("state Bump Trail", statuses[2]);
        Assert.Contains("state Idle Trail", statuses[3]);
        Assert.Single(output.Split("Bump\nIdle").Skip(1));
        Assert.Contains("Bump\nMove", output);
    }

    [Fact]
    public void MovingBallInASpikePopsRespawnsAndReturnsToMove()
    {
        // Ten pushed frames make the ball move before it enters the spike. It stays in Pop through
        // 240 more frames and is back at the start after 10 more.
        string output = Play("Blockout", "Vertical=1 x10", "enter:Spike", "x240", "x10");

        string[] statuses = Statuses(output);
        Assert.Contains("state Pop Trail", statuses[1]);
        Assert.Contains("state Pop Trail", statuses[2]);
        AssertNear(new Vector3(0f, 0.5f, 0f), Ball.position);
        Assert.Contains("Pop\nMove\nIdle\n", output);
    }

    [Fact]
    public void KeyDestroysTheKeyAndTheDoor()
    {
        Play("Blockout", "", "enter:Key");

        // Uses == rather than Assert.Null, since a destroyed object only equals null through
        // Object's overloaded operator.
        Assert.True(Game.Find("Key") == null);
        Assert.True(Game.Find("Door") == null);
    }

    [Fact]
    public void TvScreensShowOnceTheKeyIsGone()
    {
        // statuses[0] is before the key, statuses[1] is after the frame it is taken, and
        // statuses[2] is five frames later.
        string[] statuses = Statuses(Play("Blockout", "", "enter:Key", "x5"));

        Assert.EndsWith("Screen1 off Screen2 off", statuses[0]);
        Assert.EndsWith("Screen1 on Screen2 on", statuses[1]);
        Assert.EndsWith("Screen1 on Screen2 on", statuses[2]);
    }

    [Fact]
    public void EInsideTheExitLoadsTheEndAndFQuits()
    {
        // The second F is never read once the game has quit.
        string output = Play("Blockout", "enter:Exit", "E", "F", "F");

        Assert.Contains("Scene: End", output);
        Assert.Single(output.Split("Quitting the game...").Skip(1));
    }

    [Fact]
    public void EOutsideTheExitDoesNothingAndOtherObjectsAreLogged()
    {
        // E before entering and after leaving the exit loads nothing.
        string output = Play("Blockout", "E", "enter:Exit", "exit:Exit", "E");
        Assert.Equal("Blockout", Game.scene);
        Assert.DoesNotContain("Non-player", output);

        StringWriter key = Capture();
        // Touch is called directly so that an object other than the player enters the exit's
        // trigger.
        Game.Touch(Game.Find("Key"), Game.Find("Exit"), "OnTriggerEnter");
        Assert.Contains("Non-player object entered the trigger.", key.ToString());
    }

    [Fact]
    public void SpriteFacesTheCameraAfterEachFrame()
    {
        Play("Blockout", "MouseX=1 x10");

        // The check on x shows the camera really turned before the sprite is compared with it.
        Assert.True(CameraTransform.forward.x > 0.3f);
        AssertNear(CameraTransform.forward, Game.Find("Sprite").transform.forward);
    }
}
