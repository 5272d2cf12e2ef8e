/*
 * Drives the game end to end. Each test gets a freshly started scene from the GameTest
 * constructor, sends it typed command lines through Program.Execute, and then checks which objects
 * are shown, component fields, Save_score values and PlayerPrefs. One test instead runs the built
 * program as child processes that share a working directory, to check that progress carries over a
 * restart. Engine, PlayerPrefs and Time are static state shared by every test, so parallel test
 * runs are switched off.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the start does: a new scene and empty PlayerPrefs.
public abstract class GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Reset comes first
    /// so that Start builds into an empty scene. TestPays is cleared so no purchase pays unless a
    /// test turns it on. The 0.1 s wait runs the scene past its start before any test command.
    /// </summary>
    protected GameTest()
    {
        Engine.Reset();
        Unibiller.TestPays = false;
        Program.Start();
        Play("wait 0.1");
    }

    protected static void Play(params string[] lines) { foreach (string line in lines) Program.Execute(line); }
    /// <summary>
    /// Returns the first object with that name, or null when there is none.
    /// </summary>
    protected static GameObject Obj(string name) { return Engine.Objects.Find(o => o.name == name); }
    protected static T Get<T>(string name) where T : class { return Obj(name).GetComponent<T>(); }
    /// <summary>
    /// Reads false both when no object has that name and when it exists but is inactive in its
    /// hierarchy, so a missing object counts as hidden.
    /// </summary>
    protected static bool Shown(string name) { return Obj(name) != null && Obj(name).activeInHierarchy; }
    /// <summary>
    /// Looks up the Save_score on the object named Saves again on each use. Tests set its fields
    /// directly to force a state.
    /// </summary>
    protected static Save_score Saves { get { return Get<Save_score>("Saves"); } }
}

// What the game does, one test each, through the scene that example/ builds and its typed commands.
public class FeatureTests : GameTest
{
    [Fact]
    public void EnemyAimsThenFiresAndStandsByWhenThePlayerIsDead()
    {
        // RuleTests puts x 40 and 20 at 10 and 30 from the enemy, so x 30 is 20 away. That is
        // inside detection range but outside shooting range.
        AiCriminal ai = Get<AiCriminal>("Criminal");
        Play("move Police 30 0 0", "wait 0.1");
        Assert.True(ai.detected && !ai.shooting && !Shown("Muzzle"));
        Assert.Equal("Crouch", Get<Animation>("Criminal").playing);
        // A forward x of -1 means the enemy has turned to face the player along negative x.
        Assert.Equal(-1, Obj("Criminal").transform.forward.x, 3);
        // At x 45 the player is 5 away. Over 1.1 s, shots land at about 0, 0.5 and 1.0 s, and
        // three hits of 10 leave 70 health.
        Play("move Police 45 0 0", "wait 1.1");
        Assert.True(ai.shooting && Shown("Muzzle"));
        Assert.Equal(70, Saves.Health);
        // Setting player_dead by hand, with no damage dealt, is enough to make the enemy stand
        // down on its next update.
        PlayerPrefs.SetInt("player_dead", 2);
        Play("wait 0.1");
        Assert.False(ai.detected || ai.shooting || Shown("Muzzle"));
        Assert.Equal("Standby", Get<Animation>("Criminal").playing);
    }

    [Fact]
    public void MarkerShowsAndHidesAndCoverEnds()
    {
        Play("click Criminal focus_on_target true");
        Assert.True(Shown("Detection_arrow"));
        // After the marker is hidden, stop_in_cover with the player 20 away brings the enemy up
        // into its standing aim animation.
        Play("click Criminal focus_on_target false", "move Police 30 0 0", "click Criminal stop_in_cover", "wait 0.1");
        Assert.False(Shown("Detection_arrow"));
        Assert.Equal("standing_aim 1", Get<Animation>("Criminal").playing);
    }

    [Fact]
    public void FastBodyKnocksTheEnemyOut()
    {
        // Car1 hitting at speed 6 hides the enemy and zeroes its armor, while RuleTests shows that
        // speed 4 does not.
        Play("hit Criminal Car1 6");
        Assert.False(Shown("Criminal"));
        Assert.Equal(0, Get<Damage_indicator>("Criminal").Armor);
    }

    [Fact]
    public void BarsFollowTheSavesAndTheHealthButtonShowsBelowFifty()
    {
        // Health 40 of 100 gives a bar value of 0.4, and armor 150 gives 0.5, so the armor bar is
        // full at 300. The health button shows at 40 but not at exactly 50.
        Saves.Health = 40;
        Saves.Armor = 150;
        Play("wait 0.1");
        Assert.Equal(0.4f, Get<UIProgressBar>("Health_bar").value, 3);
        Assert.Equal(0.5f, Get<UIProgressBar>("Armor_bar").value, 3);
        Assert.True(Shown("Health_btn"));
        Saves.Health = 50;
        Play("wait 0.1");
        Assert.False(Shown("Health_btn"));
    }

    [Fact]
    public void WindowsOpenSwapAndClose()
    {
        // Pausing slows time to 0.01 rather than 0, and after 0.5 s the Windows tween has reached
        // factor 1.
        Play("click GUI pause_menu", "wait 0.5");
        Assert.True(Shown("Pause_window") && !Shown("Controls") && !Shown("Minimap"));
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Equal(1, Get<TweenScale>("Windows").factor);
        // Switching straight to the power-ups window replaces the pause window and spawns exactly
        // one house ad clone.
        Play("click GUI power_up_menu");
        Assert.True(Shown("Powerups_window") && !Shown("Pause_window"));
        Assert.Single(Engine.Objects, o => o.name == "housead(Clone)");
        // A second click on the same button closes the window, restores the controls and minimap,
        // and returns time to full speed.
        Play("click GUI power_up_menu", "wait 0.5");
        Assert.True(!Shown("Powerups_window") && Shown("Controls") && Shown("Minimap") && !Shown("housead(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Get<TweenScale>("Windows").factor);
        // Two clicks open and close the cars window, and 4 s later time is still 1. After a third
        // click, time stays 1 while the window shows and drops to 0.01 only once 4.6 s have
        // passed.
        Play("click GUI cars_menu", "wait 1", "click GUI cars_menu", "wait 4");
        Assert.Equal(1, Time.timeScale);
        Play("click GUI cars_menu");
        Assert.True(Shown("Cars_window"));
        Assert.Equal(1, Time.timeScale);
        Play("wait 4.6");
        Assert.Equal(0.01f, Time.timeScale);
    }

    [Fact]
    public void OnlyAnUnlockedCarIsChosen()
    {
        // Car 2 is locked at start, so selecting it leaves current_car at 1. Unlocking car3 lets
        // it be chosen, swaps the shown car and places it at z 5.
        Play("click GUI select_car2");
        Assert.Equal(1, Saves.current_car);
        Saves.car3 = true;
        Play("click GUI select_car3");
        Assert.Equal(3, Saves.current_car);
        Assert.True(Shown("Car3") && !Shown("Car1"));
        Assert.Equal(5, Obj("Car3").transform.position.z);
    }

    [Fact]
    public void CoinVideoPaysAndTheButtonWaitsForItsCooldown()
    {
        // "ad watched" reports the video as finished, which pays 1000 coins and hides the button
        // until its 120 s cooldown has passed.
        Play("click GUI rewardCoinBtn", "ad watched", "wait 0.1");
        Assert.Equal(1000, Saves.Money);
        Assert.False(Shown("RewardVidCoinBtn"));
        Play("wait 120");
        Assert.True(Shown("RewardVidCoinBtn"));
    }

    [Fact]
    public void InvincibilityVideoMakesThePlayerImmune()
    {
        // With invincibility granted, standing 5 from the enemy for 1 s costs no health.
        Play("click GUI rewardInvincBtn", "ad watched", "move Police 45 0 0", "wait 1");
        Assert.Equal(100, Saves.Health);
    }

    [Fact]
    public void MarkerStartsAMissionAndAbortFailsIt()
    {
        // Mission numbers are offset by two, so Marker_1_1 sets current_mission to 2. A running
        // mission hides the markers, props, mission list and coin video button, and shows Abort.
        Play("enter Marker_1_1 Police", "wait 0.1");
        Assert.Equal(2, Saves.current_mission);
        Assert.True(Shown("mission1_1") && Shown("Abort_btn"));
        Assert.False(Shown("Mission_markers") || Shown("Props") || Shown("Mission_list") || Shown("RewardVidCoinBtn"));
        Play("click Missions abort_mission", "wait 0.1");
        Assert.True(Shown("Failed") && !Shown("mission1_1"));
        Assert.Equal(0, Saves.current_mission);
    }

    [Fact]
    public void CheckpointsLeadToTheMissionsEnd()
    {
        // Police entering the first checkpoint shows the setup and the message. The final
        // checkpoint can then be reached by Car1.
        Play("enter Marker_1_1 Police", "wait 0.1", "enter Checkpoint_1_1 Police");
        Assert.Equal("Chase the robbers to the docks", Get<UILabel>("Message_panel").text);
        Assert.True(Shown("Message_panel") && Shown("Setup_1_1"));
        Play("exit Checkpoint_1_1 Police", "enter Checkpoint_1_1_last Car1", "wait 0.1");
        Assert.False(Shown("Checkpoint_1_1") || Shown("mission1_1") || Shown("Message_panel"));
        Assert.True(Shown("Completed") && Shown("Loading_small"));
        // The result screen holds 150 as money_earned, and current_mission in PlayerPrefs goes
        // back to 0 once the mission is done.
        Assert.Equal(150, Get<Mission_status>("Mission_status").money_earned);
        Assert.Equal(0, PlayerPrefs.GetInt("current_mission", -1));
    }

    [Fact]
    public void SpecialEndingPlaysItsExplosion()
    {
        // Mission 1_2's checkpoint swaps the main camera for its explosion view. That view ends
        // about 4 s later, with the loading screen shown.
        Play("enter Marker_1_2 Police", "wait 0.1", "enter Checkpoint_1_2 Police");
        Assert.True(Shown("Explosion") && !Shown("Main_Camera"));
        Play("wait 4.1");
        Assert.True(Shown("Main_Camera") && Shown("Loading_small"));
        Assert.False(Shown("Explosion") || Shown("mission1_2") || Shown("Special_cam"));
    }

    [Fact]
    public void ResultScreenPaysDoubleAfterTheVideo()
    {
        // Watching the video doubles the 150 reward to 300. Closing the rating pop-up brings in
        // the continue button, and only close_this moves the money into Saves and brings back the
        // GUI.
        Play("enter Marker_1_1 Police", "wait 0.1", "enter Checkpoint_1_1 Police", "enter Checkpoint_1_1_last Police", "wait 0.1");
        Assert.True(Shown("Rating") && Shown("Video_btn") && !Shown("GUI"));
        Play("click Mission_status showRewardVid", "ad watched");
        Assert.Equal("Money Earned: 300", Get<UILabel>("Money_earned").text);
        Play("click Mission_status close_rating_pop_up", "wait 0.1");
        Assert.True(!Shown("Rating") && Get<TweenScale>("Continue_btn").factor > 0);
        Play("click Mission_status close_this");
        Assert.Equal(300, Saves.Money);
        Assert.True(Shown("GUI") && !Shown("Mission_status"));
    }

    [Fact]
    public void PlayerDeathFailsTheMissionAndCloseRestartsIt()
    {
        // At 5 from the enemy for 6 s, hits of 10 every 0.5 s take health from 100 to 0.
        // PlayerPrefs keeps current_mission at 3, so close_this restarts mission1_2 with full
        // health.
        Play("enter Marker_1_2 Police", "wait 0.1", "move Police 45 0 0", "wait 6");
        Assert.Equal(0, Saves.Health);
        Assert.True(Shown("Failed") && Shown("Loading_big"));
        Assert.Equal(3, PlayerPrefs.GetInt("current_mission"));
        Play("click Mission_status close_this", "wait 0.1");
        Assert.True(Shown("mission1_2") && !Shown("Mission_status"));
        Assert.Equal(100, Saves.Health);
    }

    [Fact]
    public void BrandingLinksRatingAndInterstitial()
    {
        // Debug.Log output is read back from Console, so it is captured here. The real standard
        // output is then reattached with AutoFlush so later writes still appear.
        var log = new StringWriter();
        System.Console.SetOut(log);
        Play("click Game_Manager call_more_games", "click Game_Manager call_facebook", "click Game_Manager call_rating",
            "click Game_Manager call_analytics Level1 Started", "click Game_Manager call_applovin", "wait 1.1");
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("More games shown", log.ToString());
        Assert.Contains("OpenURL: https://example.com/facebook", log.ToString());
        Assert.Contains("Analytics: Level1 / Started", log.ToString());
        // call_rating stores rated as 1. The interstitial call shows both loading screens by 1.1 s
        // and hides them about 3.3 s later.
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Assert.True(Shown("Loading_small") && Shown("Loading_big"));
        Play("wait 3.3");
        Assert.False(Shown("Loading_small") || Shown("Loading_big"));
    }

    [Fact]
    public void UnpaidPurchaseGivesNothing()
    {
        // TestPays is false from the constructor, so the purchase is not paid and neither Money
        // nor adsFree changes.
        Play("click Shop buy_pack1");
        Assert.Equal(0, Saves.Money);
        Assert.Equal(0, PlayerPrefs.GetInt("adsFree"));
    }

    [Fact]
    public void ControlTutorialHidesAfterFourSeconds()
    {
        Assert.True(Shown("Control_tutorial"));
        Play("wait 4");
        Assert.False(Shown("Control_tutorial"));
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        // All three child runs use this new directory as their working directory, so the third run
        // can only report what the first two left there: 150 money from finishing mission1_1, and
        // current_mission 3 from dying in mission1_2, which then restarts.
        string dir = Directory.CreateTempSubdirectory().FullName;
        Run(dir, "enter Marker_1_1 Police", "wait 0.1", "enter Checkpoint_1_1 Police", "enter Checkpoint_1_1_last Police",
            "wait 0.1", "click Mission_status close_this");
        Run(dir, "enter Marker_1_2 Police", "wait 0.1", "move Police 45 0 0", "wait 6");
        string shown = Run(dir, "wait 0.1", "show Saves", "show mission1_2");
        Assert.Contains("Money = 150; current_mission = 3; current_car = 1; car1 = True", shown);
        Assert.Contains("mission1_2: active True", shown);
    }

    /// <summary>
    /// Starts the test assembly itself under dotnet as a separate game process, sends it the lines
    /// on standard input and returns everything it printed.
    /// </summary>
    static string Run(string dir, params string[] lines)
    {
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
        { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process p = Process.Start(start);
        // The leading "wait 0.1" matches the constructor's first step. Closing input ends the
        // command stream so the process can exit.
        p.StandardInput.Write(string.Join("\n", lines.Prepend("wait 0.1")) + "\n");
        p.StandardInput.Close();
        // Output is read to the end before waiting for exit, because a child blocked on a full
        // output pipe would never exit.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }
}
