/*
 * Checks the game's limits and branches with the same fresh-scene setup. It covers the distance
 * bands, fire rate, the order of armor, health and immunity in damage, the knockout speed, mission
 * numbering, and the paths where an ad is closed early, a purchase pays, or a collider is not the
 * player. Several tests call Damage_indicator or set Save_score fields directly instead of going
 * through commands.
 */
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the game rests on.
public class RuleTests : GameTest
{
    [Theory] // the player at 10 (shooting_dist) and at 30 (detection_dist) from the enemy
    [InlineData("40", true)]
    [InlineData("20", false)]
    public void EnemyDistanceBandsAtTheirLimits(string x, bool fires)
    {
        // At exactly 10 the enemy both detects and fires, so the shooting limit counts as inside.
        // At exactly 30 it does neither, so the detection limit counts as outside.
        Play("move Police " + x + " 0 0", "wait 0.1");
        Assert.Equal(fires, Get<AiCriminal>("Criminal").shooting);
        Assert.Equal(fires, Get<AiCriminal>("Criminal").detected);
    }

    [Fact]
    public void ShotsFollowTheFireRate()
    {
        // The first shot lands at once and takes 10. The second lands between 0.46 and 0.56 s,
        // which places the fire interval in that window.
        Play("move Police 45 0 0", "wait 0.02");
        Assert.Equal(90, Saves.Health);
        Play("wait 0.44");
        Assert.Equal(90, Saves.Health);
        Play("wait 0.1");
        Assert.Equal(80, Saves.Health);
    }

    [Fact]
    public void ArmorGoesFirstEmuneBlocksAndEachDeathCountsOnce()
    {
        Damage_indicator player = Get<Damage_indicator>("Police");
        Saves.Armor = 15;
        // The 15 armor absorbs 15 of the 20 damage, and the other 5 comes off health.
        player.apply_damage(20);
        Assert.Equal(0, Saves.Armor);
        Assert.Equal(95, Saves.Health);
        player.emune = true;
        player.apply_damage(50);
        Assert.Equal(95, Saves.Health);
        player.emune = false;
        player.apply_damage(200);
        Assert.Equal(1, PlayerPrefs.GetInt("player_dead"));
        // After a death, clearing the flag and hitting again at 0 health does not set it again.
        // Only restoring health lets a new lethal hit count.
        PlayerPrefs.SetInt("player_dead", 0);
        player.apply_damage(10);
        Assert.Equal(0, PlayerPrefs.GetInt("player_dead"));
        Saves.Health = 100;
        player.apply_damage(200);
        Assert.Equal(1, PlayerPrefs.GetInt("player_dead"));
    }

    [Theory] // a slow body, and one without a Rigidbody
    [InlineData("Car1", "4")]
    [InlineData("Police", "9")]
    public void OnlyAFastBodyKnocksTheEnemyOut(string body, string speed)
    {
        // Car1 at 4 is below the knockout speed that 6 reaches in FeatureTests. Police at 9 leaves
        // health at 100 even at that higher speed.
        Play("hit Criminal " + body + " " + speed);
        Assert.True(Shown("Criminal"));
        Assert.Equal(100, Get<Damage_indicator>("Criminal").health);
    }

    [Fact]
    public void TutorialMakesThePlayerImmuneAndCannotBeAborted()
    {
        // Starting the tutorial mission sets the player's emune flag and leaves the Abort button
        // hidden.
        Play("enter Marker_tutorial Police", "wait 0.1");
        Assert.True(Shown("Tutorial_mission") && !Shown("Abort_btn"));
        Assert.True(Get<Damage_indicator>("Police").emune);
    }

    [Fact]
    public void EachMissionNumberShowsItsMission()
    {
        string[] names = { "mission1_1", "mission1_2", "mission1_3", "mission1_4", "mission1_5", "mission2_1", "mission2_2",
            "mission2_3", "mission2_4", "mission2_5", "mission3_1", "mission3_2", "mission3_3", "mission4_1", "mission4_2",
            "mission4_3", "mission4_4", "mission4_5" };
        for (int i = 0; i < names.Length; i++)
        {
            // current_mission i + 2 maps to names[i], so 2 is mission1_1 and 19 is mission4_5.
            // reset_missions must show that mission and leave every other mission object inactive.
            Saves.current_mission = i + 2;
            Play("click Missions reset_missions");
            Assert.True(Shown(names[i]));
            Assert.Single(Engine.Objects, o => o.name.StartsWith("mission") && o.activeInHierarchy);
        }
    }

    [Fact]
    public void VideoClosedEarlyGivesNoReward()
    {
        // Closing both videos early gives no coins and no invincibility, so 0.1 s at 5 from the
        // enemy already costs health.
        Play("click GUI rewardCoinBtn", "ad closed", "click GUI rewardInvincBtn", "ad closed", "move Police 45 0 0", "wait 0.1");
        Assert.Equal(0, Saves.Money);
        Assert.True(Saves.Health < 100);
    }

    [Fact]
    public void AdsFreeSkipsTheInterstitial()
    {
        // With adsFree set, the interstitial call shows neither loading screen.
        PlayerPrefs.SetInt("adsFree", 1);
        Play("click Game_Manager call_applovin", "wait 1.1");
        Assert.False(Shown("Loading_small") || Shown("Loading_big"));
    }

    [Fact]
    public void PaidPurchaseAddsItsCoinsAndEndsAds()
    {
        // TestPays is turned off again right away so no later step is paid. Pack 3 gives 10000
        // coins, sets adsFree and updates the money label.
        Unibiller.TestPays = true;
        Play("click Shop buy_pack3");
        Unibiller.TestPays = false;
        Assert.Equal(10000, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("adsFree"));
        Assert.Equal("10000", Get<UILabel>("Money_label").text);
    }

    [Fact]
    public void CheckpointIgnoresOtherColliders()
    {
        // A non-player collider entering and leaving the checkpoint leaves it active and shows
        // neither the setup nor the message.
        Play("enter Marker_1_1 Police", "wait 0.1", "enter Checkpoint_1_1 Criminal", "exit Checkpoint_1_1 Criminal");
        Assert.True(Shown("Checkpoint_1_1") && !Shown("Setup_1_1") && !Shown("Message_panel"));
    }
}
