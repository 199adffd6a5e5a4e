/*
 * Checks the game's rules by loading it through Player, setting fields on its singletons directly,
 * then asserting on their state, on UserRecord and on the printed `show` lines. Most tests begin
 * with Started, which saves the seasoned tips plus any extra keys and plays from the menu into a
 * run. Tests that need the world before Play use Player and Menu instead. Each using declaration
 * disposes the Player, which deletes its temporary save file when the test ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on, through the loaded game.</summary>
public class RuleTests
{
    /// <summary>
    /// Seasoned comes first so that no tip halts the run; the seed is 1, the same as the
    /// one-argument Player constructor.
    /// </summary>
    static Player Started(params string[] saved)
    {
        var p = new Player(1, Player.Seasoned.Concat(saved).ToArray());
        p.Run();
        return p;
    }

    [Fact]
    public void SpeedBands_RiseEveryFiftyPointsFrom3_5To7_ButNotInSlowMotion()
    {
        using var p = Started();
        // Sets the score and reruns the speed rule. The expected values fit 3.5 plus 0.25 for each
        // 50-point band begun past 200: 840 begins band 17, 13 past 200's band 4, so 3.5 + 13 ×
        // 0.25 = 6.75, and 860 reaches the cap of 7.
        float SpeedAt(int score)
        {
            score_manager.Instance.score = score;
            level_Script.Instance.Speed_Increaser();
            return Move.instance.speed;
        }
        Assert.Equal(3.5f, SpeedAt(200));
        Assert.Equal(3.75f, SpeedAt(220));
        Assert.Equal(4.5f, SpeedAt(400));
        Assert.Equal(6.75f, SpeedAt(840));
        Assert.Equal(7f, SpeedAt(860));
        Assert.Equal(7f, SpeedAt(940));
        // Score 100 would otherwise drop the speed, so the unchanged 7 shows the rule is skipped
        // in slow motion.
        GameManager.instance.IsslowMotion = true;
        Assert.Equal(7f, SpeedAt(100));
    }

    [Fact]
    public void SlowMotion_CapsOnlySpeedsAboveFourAndAHalf()
    {
        using var p = Started();
        // 6 is above 4.5 and is cut to it; 4 is below and stays.
        Move.instance.speed = 6f;
        Time_Manager.Instance.DoSlowMotion();
        Assert.Equal(4.5f, Move.instance.speed);
        Move.instance.speed = 4f;
        Time_Manager.Instance.DoSlowMotion();
        Assert.Equal(4f, Move.instance.speed);
    }

    [Fact]
    public void Tickets_BelowTheCountOnlyCount_TheMoonCountUnlocksStation2_TheMarsCountStation3()
    {
        // Starting from 3 saved tickets, one ticket gives 4 of 5 with no popup, and the next
        // reaches 5 and unlocks Station 2.
        using var p = Started("USER_TICKETS=3");
        score_manager s = score_manager.Instance;
        s.ShowTicket();
        Assert.False(GameManager.instance.LevelUnlock_Popup.activeSelf);
        Assert.Contains("Tickets=\"4/5\"", p.Show("texts"));
        s.ShowTicket();
        Assert.Contains("UnlockText=\"Station 2 UNLOCKED\"", p.Show("texts"));
        // Once Station 2 unlocks, the target reads 10, so five more tickets unlock Station 3.
        Assert.Equal(10, s.totalTickets);
        Assert.True(GameManager.instance.CanTeleport);
        for (int i = 0; i < 5; i++) s.ShowTicket();
        Assert.Contains("UnlockText=\"Station 3 UNLOCKED\"", p.Show("texts"));
        Assert.False(PickupGenerator.Instance.IsTicketgenerated);
        Assert.Equal(10, UserRecord.GetTickets());
    }

    [Fact]
    public void Buy_WithTooFewCoins_BuysNothing_WithEnough_TakesThePrice()
    {
        // 24 coins is too few for item 1 and leaves the coins as they were; item 0 takes 10,
        // leaving 14.
        using var p = Started("USER_COINS=24");
        Assert.False(Store_Manager.Instance.Buy(1));
        Assert.Equal(24, UserRecord.GetCoins());
        Assert.True(Store_Manager.Instance.Buy(0));
        Assert.Equal(14, UserRecord.GetCoins());
        Assert.Contains("AutoMakeBtn (not interactable)", p.Show("buttons"));
    }

    [Fact]
    public void TilePickups_NoneOnTheFirstTile_TwoSlotsOnTheSecond_EveryAnchorLater()
    {
        // Uses Menu, not Started, so the tiles are inspected before Play.
        using var p = new Player(Player.Seasoned.Append("FUEL_CONT=1").ToArray());
        p.Menu();
        // Only active tiles, ordered by descending z, so tiles[0] has the greatest z.
        var tiles = Block_Respawner.Instance.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OrderByDescending(t => t.position.z).ToList();
        int Filled(Transform tile) => tile.GetComponentsInAnchors().Count(a => a.childCount > 0);
        Assert.Equal(0, Filled(tiles[0]));
        Assert.Equal(2, Filled(tiles[1]));
        Assert.Equal(4, tiles[2].GetComponentsInAnchors().Count());
        Assert.True(Filled(tiles[2]) >= 3);
    }

    [Fact]
    public void RareTile_ComesWhenTheTimerPasses_ThenSetsTheNextIn10To29Seconds()
    {
        using var p = Started();
        Block_Respawner b = Block_Respawner.Instance;
        p.Drive(8);
        Assert.True(b.IsRareTile);
        p.Drive(8);
        Assert.False(b.IsRareTile);
        Assert.True(b.transform.Find("Tile_earth_6(Clone)").gameObject.activeSelf);
        // The private field is read by name, so renaming it makes GetField return null and
        // GetValue throw.
        int next = (int)typeof(Block_Respawner).GetField("rareTile_Timer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(b);
        Assert.InRange(next, 10, 29);
        Assert.Equal(0, b.RareTilePickupCounter);
    }

    [Fact]
    public void BridgeAnchors_TakeACoinOnlyOnTheFirstOfThreeRareTiles()
    {
        using var p = Started();
        Transform anchor = Block_Respawner.Instance.transform.Find("Tile_earth_6(Clone)").FindChildByRecursive("Bridge");
        // A counter of 1 means a later rare tile, which takes nothing; at 0 it takes a coin, and a
        // second call on an anchor that already has a child adds nothing.
        Block_Respawner.Instance.RareTilePickupCounter = 1;
        PickupGenerator.Instance.InvokeGenerate_pickups(anchor);
        Assert.Equal(0, anchor.childCount);
        Block_Respawner.Instance.RareTilePickupCounter = 0;
        PickupGenerator.Instance.InvokeGenerate_pickups(anchor);
        Assert.Equal("coin", anchor.GetChild(0).tag);
        PickupGenerator.Instance.InvokeGenerate_pickups(anchor);
        Assert.Equal(1, anchor.childCount);
    }

    [Fact]
    public void Pickups_AnEmptyFuelTankAlwaysGetsFuel_ElseTheWeightsDecide()
    {
        using var p = Started();
        Transform anchor = GameHost.BlocksAhead()[0].transform.FindChildByRecursive("Anchor");
        // Unparents rather than destroys, so the anchor is empty at once for the next call.
        foreach (Transform c in anchor) c.parent = null;
        PickupGenerator.Instance.InvokeGenerate_pickups(anchor);
        Assert.Equal("Fuel", anchor.GetChild(0).tag);
        // 400 draws are expected to include all four names, with coins outnumbering tickets.
        var drops = Enumerable.Range(0, 400).Select(_ => PickupGenerator.Instance.GetDrop1().name).ToList();
        Assert.All(new[] { ItemName.Coin, ItemName.Fuel, ItemName.Ticket, ItemName.Null }, n => Assert.Contains(n, drops));
        Assert.True(drops.Count(n => n == ItemName.Coin) > drops.Count(n => n == ItemName.Ticket));
    }

    [Fact]
    public void Taps_InTheBottomCorners_OnTheTrainsBlock_OrDuringTheAutoMaker_TurnNothing()
    {
        using var p = Started();
        // Bottom-corner screen taps should print no rotation.
        Assert.DoesNotContain("Wipe", p.Do("tap 100 100", "tap 1000 300"));
        p.Drive(3);
        // After three seconds of play, the first block ahead is the one the train is on; a tap
        // must leave its angle unchanged.
        Rotate inside = GameHost.BlocksAhead()[0];
        float angle = inside.transform.parent.localEulerAngles.z;
        p.Do("tap block 1", "wait 0.5");
        Assert.Equal(angle, inside.transform.parent.localEulerAngles.z);
        Block_Respawner.Instance.IsAutomaker = true;
        Assert.DoesNotContain("Wipe", p.Do("tap block 3"));
    }

    [Fact]
    public void AutoRotate_TurnsAClosedBlockTheShortWayRoundToOpen()
    {
        using var p = Started();
        Block_Respawner.Instance.IsAutomaker = true;
        // Skips the first two blocks ahead and takes the next three.
        Rotate[] blocks = GameHost.BlocksAhead().Skip(2).Take(3).ToArray();
        foreach (Rotate r in blocks) r.AutoRotate();
        p.Do("wait 1");
        // Rounding before `% 360` counts 359.6° as open, since it rounds to 360.
        Assert.All(blocks, r => Assert.Equal(0, (int)System.Math.Round(r.transform.parent.localEulerAngles.z) % 360));
    }

    [Fact]
    public void Travel_FromEarthWithTheMoonCount_UnlocksOnlyTheMoon()
    {
        // Five tickets from Earth move the index to 1 and unlock only the Moon; the Mars button
        // stays not interactable.
        using var p = Started("USER_TICKETS=5");
        GameManager.instance.ShowPlanetTeleportScreen();
        p.Do("wait 4");
        Assert.Equal(1, UserRecord.GetCurrentLevel_Index());
        Assert.Equal("moon", UserRecord.GetCrrtUnlkLevel());
        Assert.Contains("StationMoonBtn, StationMarsBtn (not interactable)", p.Show("buttons"));
        Assert.False(level_Script.Instance.LevelMoon_Desc.activeSelf);
        Assert.True(level_Script.Instance.LevelMars_Desc.activeSelf);
    }

    [Fact]
    public void Travel_FromTheMoonWithTheMarsCount_GoesToMars()
    {
        // The quoted values are saved as strings and the rest as ints, by Player's constructor.
        using var p = Started("USER_TICKETS=10", "CURRENT_LEVEL='moon'", "CURRENT_UNLOACKEDLEVEL='moon'", "_CRRTLEVEL_INDEX=1");
        GameManager.instance.ShowPlanetTeleportScreen();
        p.Do("wait 4");
        Assert.Equal("mars", UserRecord.GetCurrentLevel());
        Assert.Equal(Teleport_Deport.instance.CheckPoints[2].position, Teleport_Deport.instance.PlayerIcon.transform.position);
        Assert.False(PickupGenerator.Instance.IsTicketgenerated);
    }

    [Fact]
    public void SavedProgress_WithoutAnUnlockedLevel_StartsOnEarth()
    {
        // A saved current level with no unlocked level is expected to fall back to Earth.
        using var p = new Player("CURRENT_LEVEL='mars'");
        p.Menu();
        Assert.Equal("earth", UserRecord.GetCurrentLevel());
        Assert.Contains("stage=Stage_earth(Clone)", p.Show("world"));
    }
}

/// <summary>
/// Walks each of the first four children to child 0, then its child 0, and returns the
/// grandchildren found below that. GetChild throws if a tile lacks this shape.
/// </summary>
static class TileExtensions
{
    /// <summary>The pickup anchors of a tile's four blocks.</summary>
    public static System.Collections.Generic.IEnumerable<Transform> GetComponentsInAnchors(this Transform tile) =>
        Enumerable.Range(0, 4).SelectMany(i => tile.GetChild(i).GetChild(0).GetChild(0).Cast<Transform>().SelectMany(g => g.Cast<Transform>()));
}
