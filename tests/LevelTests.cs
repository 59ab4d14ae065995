/*
 * Drives the parking level in scene 1 and the free-fly camera in scene 2 with the start's
 * commands. Each test loads a scene, adjusts a behaviour found through Get or a PlayerPrefs key,
 * then issues enter, exit, move, key, axis and wait commands. It asserts on the scene's panels,
 * components and saved keys. At the stub's 0.02 s frame, each wait of 0.02 runs one frame.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// These are the six trigger contacts of a parked bus: its four corners, plus the Front and
    /// Back objects in their matching triggers. OneMissingTriggerLeavesTheLevelOpen shows that all
    /// six are needed.
    /// </summary>
    static readonly string[] ParkAll = { "enter Bus0 Corner1", "enter Bus0 Corner2", "enter Bus0 Corner3", "enter Bus0 Corner4", "enter Front FrontTrigger", "enter Back BackTrigger" };

    /// <summary>
    /// This is a getter, so each use finds the ParkingManager of the latest loaded scene; Get
    /// passes over behaviours that test false.
    /// </summary>
    ParkingManager manager { get { return Get<ParkingManager>(); } }

    /// <summary>
    /// The timer is set after Load's first frame but before parking, so the stars depend on the
    /// given time; the final wait gives the manager one frame to react.
    /// </summary>
    static void ParkWithTimeLeft(float minutes, float seconds)
    {
        Load(1);
        Get<TimeDown>().minutes = minutes;
        Get<TimeDown>().seconds = seconds;
        Run(ParkAll);
        Run("wait 0.02");
    }

    [Fact]
    public void ParkingInAllSixTriggersCompletesTheLevel()
    {
        // With mode 2 and level ID 4, stars are expected under level 5, and CarLevelNum is
        // expected to rise to 6.
        PlayerPrefs.SetInt("Modes", 2);
        PlayerPrefs.SetInt("Mode2CarLevelID", 4);
        Load(1);
        Run(ParkAll);
        Run("wait 0.04");
        Assert.True(manager.levelComplete.activeSelf);
        Assert.False(Get<TimeDown>().enabled);
        Assert.Equal(3, PlayerPrefs.GetInt("Mode2level5Stars"));
        Assert.Equal(6, PlayerPrefs.GetInt("Mode2CarLevelNum"));

        // The panel is hidden by hand, and two more frames must not reopen it.
        manager.levelComplete.SetActive(false);
        Run("wait 0.04");
        Assert.False(manager.levelComplete.activeSelf);
    }

    [Fact]
    public void StarsFollowTheTimeLeftAndKeepTheBest()
    {
        // With empty PlayerPrefs this is mode 0 and level 1; 1:30 left gives 2 stars.
        ParkWithTimeLeft(1, 30);
        Assert.Equal(2, PlayerPrefs.GetInt("Mode0level1Stars"));

        // A replay with 0:30 left must neither lower the saved 2 stars nor drop CarLevelNum from
        // 9.
        PlayerPrefs.SetInt("Mode0CarLevelNum", 9);
        ParkWithTimeLeft(0, 30);
        Assert.Equal(2, PlayerPrefs.GetInt("Mode0level1Stars"));
        Assert.Equal(9, PlayerPrefs.GetInt("Mode0CarLevelNum"));
    }

    [Fact]
    public void OneMissingTriggerLeavesTheLevelOpen()
    {
        Load(1);
        Run(ParkAll);
        Run("exit Bus0 Corner3", "wait 0.04");
        Assert.False(manager.levelComplete.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Mode0level1Stars"));
    }

    [Fact]
    public void TheWrongEndWarnsUntilItLeaves()
    {
        Load(1);
        GameObject warning = Program.Find("turnarround").transform.GetChild(0).gameObject;
        // Each end sits in the other end's trigger, so the bus is parked the wrong way round.
        Run("enter Back FrontTrigger", "enter Front BackTrigger");
        Assert.True(warning.activeSelf);
        // Only the Front object leaving BackTrigger is needed to hide the warning and clear both
        // trigger flags.
        Run("exit Front BackTrigger");
        Assert.False(warning.activeSelf);
        Assert.False(manager.tFront || manager.tBack);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevelUnlessItIsComplete()
    {
        Load(1);
        // With minutes at 0, 61 seconds of frames (3050 of them) must run the clock out to 0:00.
        Get<TimeDown>().minutes = 0;
        Run("wait 61");
        Assert.True(manager.levelFailed.activeSelf);
        Assert.Equal("0:00", Get<TimeDown>()._text.text);

        // Here parking completes with 0.1 s left, and the clock then runs past zero without
        // showing the failed panel.
        ParkWithTimeLeft(0, 0.1f);
        Run("wait 1");
        Assert.True(manager.levelComplete.activeSelf);
        Assert.False(manager.levelFailed.activeSelf);
    }

    [Fact]
    public void TheBarrierOpensForThePlayerAndCloses()
    {
        Load(1);
        Animation animation = Program.Find("BarrierArm").GetComponent<Animation>();
        AnimationState state = animation["ParkingBarrierAnimation"];
        // Front entering the barrier does not start it; Bus0 does. Leaving sets speed -1 and time
        // to the clip's length, so the clip plays backwards from its end.
        Run("enter Front Barrier");
        Assert.False(animation.isPlaying);
        Run("enter Bus0 Barrier");
        Assert.True(animation.isPlaying);
        Assert.Equal(1, state.speed);
        Run("exit Bus0 Barrier");
        Assert.Equal(-1, state.speed);
        Assert.Equal(state.length, state.time);
    }

    [Fact]
    public void TheArrowPointsToTheParkPlaceAndHidesNearIt()
    {
        Load(1);
        // Bus0 ends at (37,0,0) and ParkPlace at (40,4,0), a distance of sqrt(3²+4²) = 5; at that
        // range the arrow's renderer is expected to be off.
        Run("move ParkPlace 40 4 0", "wait 0.1");
        Transform arrow = Program.Find("Arrow").transform;
        Assert.Equal(1, arrow.forward.x, 3);
        Assert.True(arrow.GetComponentInChildren<MeshRenderer>().enabled);
        Run("move Bus0 37 0 0", "wait 0.02");
        Assert.False(arrow.GetComponentInChildren<MeshRenderer>().enabled);
    }

    [Fact]
    public void TheFreeFlyCameraMovesAndLooks()
    {
        Load(2);
        flyControllerScript fly = Get<flyControllerScript>();
        // The camera starts with the cursor locked and looking straight up. Two frames of Mouse Y
        // at -3 come before the moves.
        Assert.True(Screen.lockCursor);
        Assert.Equal(1, fly.transform.forward.y, 3);
        Run("axis -3 \"Mouse Y\"", "wait 0.04", "axis 0 \"Mouse Y\"");
        Vector3 start = fly.transform.position;
        // One frame with space held raises y by exactly movespeedB; two frames holding o add 70 to
        // z.
        Run("key space", "wait 0.02");
        Assert.Equal(start.y + fly.movespeedB, fly.transform.position.y, 3);
        Run("release space", "key o", "wait 0.04");
        Assert.Equal(start.z + 70, fly.transform.position.z, 3);

        // A single frame of Mouse Y at -100 is expected to leave the camera facing straight down.
        Run("axis -100 \"Mouse Y\"", "wait 0.02");
        Assert.Equal(-1, fly.transform.forward.y, 3);
        // Holding left shift sets moveSpeed to 0.7, and releasing it restores movespeedB.
        Run("key \"left shift\"", "wait 0.02");
        Assert.Equal(0.7f, fly.moveSpeed);
        Run("release \"left shift\"", "wait 0.02");
        Assert.Equal(fly.movespeedB, fly.moveSpeed);
    }
}
