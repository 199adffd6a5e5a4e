/*
 * Each test starts a Player from saved preference strings written as KEY=value, drives it with
 * text commands such as tap, press, wait, key, toggle and show, and checks both the printed lines
 * and the game's singleton state. Player.Seasoned is appended to or replaced per test, and a
 * leading number is passed to some Player constructors. Movement is judged by the z of
 * Move.instance, and the asserts treat a falling z as the train going forward. Two tests change
 * static engine state, Debug.isDebugBuild and Gizmos.color, and the debug flag is put back in a
 * finally block.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of ../shared/jobs.md, through the host as a player uses it.</summary>
public class JobTests
{
    /// <summary>
    /// Tests compare this value before and after a step, and a drop in z means the train moved
    /// ahead.
    /// </summary>
    static float SphereZ => Move.instance.transform.position.z;
    /// <summary>
    /// n is 1-based. Rounding before % 360 drops float noise, so a value of 449.6 becomes 450 and
    /// then 90, which lets test asserts compare angles exactly.
    /// </summary>
    static float Angle(int n) => (float)System.Math.Round(GameHost.BlocksAhead()[n - 1].transform.parent.localEulerAngles.z) % 360;

    [Fact]
    public void Launch_ShowsMenuPlayAndWagonWithSavedValues()
    {
        // Strings are saved with quotes and numbers bare, and these values are what the menu and
        // HUD asserts below read back.
        using var p = new Player("USER_COINS=42", "USER_TICKETS=2", "FUEL_CONT=3", "SOUND=1", "CURRENT_LEVEL='moon'", "CURRENT_UNLOACKEDLEVEL='moon'", "_CRRTLEVEL_INDEX=1");
        Assert.Contains("scene loaded: GamePlay", p.Do("wait 2.5"));
        // Before Menu() the GamePlay scene is loaded but the main menu panel is absent, so tapping
        // Play finds nothing.
        Assert.DoesNotContain("MainMenu", p.Show("panels"));
        Assert.Contains("nothing to tap there", p.Do("tap Play"));
        p.Menu();
        Assert.Contains("MainMenu", p.Show("panels"));
        Assert.Contains("MenuCoins=\"42\"", p.Show("texts"));
        Assert.Contains("DailyReward", p.Do("tap Wagon", "show"));
        p.Do("key escape");
        Assert.Contains("FuelCount=\"3\"", p.Do("tap Play", "wait 2.5", "show"));
        Assert.Contains("Tickets=\"2/10\"", p.Show("texts"));
        // A saved SOUND=1 shows the sound toggle as off.
        Assert.Contains("Sound_Check1=off", p.Do("press PauseBtn", "show"));
        // CURRENT_LEVEL='moon' picks the moon stage and skybox.
        Assert.Contains("stage=Stage_moon(Clone) skybox=Skybox_moon sky=RGBA(0.60", p.Show("world"));
    }

    [Fact]
    public void Play_RunsTwoSecondsLater_AndTheFirstRunWaitsOnTheTip()
    {
        using var p = new Player();
        p.Menu();
        float z = SphereZ, camera = CameraController.Instance.transform.position.z;
        Assert.DoesNotContain("MainMenu", p.Do("tap Play", "show"));
        // The run starts about two seconds after Play: not yet at 1.8 s, but by 2.2 s the HUD and
        // the first-run tip are up.
        Assert.DoesNotContain("HUD", p.Do("wait 1.8", "show"));
        Assert.Contains("HUD, Tip_TurnBlocks", p.Do("wait 0.4", "show"));
        p.Do("wait 1");
        // While the tip is up the train does not move.
        Assert.Equal(z, SphereZ);
        // The tap at 540,1500 lies inside the 1080 by 1920 screen. It closes the tip, after which
        // both the train and the camera advance.
        Assert.DoesNotContain("Tip_TurnBlocks", p.Do("tap 540 1500", "wait 1", "show"));
        Assert.True(SphereZ < z - 2);
        Assert.True(CameraController.Instance.transform.position.z < camera - 1);
    }

    [Fact]
    public void Play_WithAPanelOpen_StartsNothing()
    {
        using var p = new Player(Player.Seasoned);
        p.Menu();
        // With the settings panel open, tapping Play and waiting three seconds leaves the game
        // unstarted.
        p.Do("press SettingsBtn", "tap Play", "wait 3");
        Assert.False(GameManager.instance.IsGameStarted);
        Assert.Contains("MainMenu, Settings", p.Show("panels"));
    }

    [Fact]
    public void TurnBlock_TurnsItNinetyDegreesWithTheWipeSound()
    {
        using var p = new Player(Player.Seasoned);
        p.Run();
        float before = Angle(2);
        Assert.Contains("sound: Wipe", p.Do("tap block 2", "wait 0.5"));
        // Taking % 360 again covers the turn from 270 to 0.
        Assert.Equal((before + 90) % 360, Angle(2));
    }

    [Fact]
    public void EndlessTrack_LaysTilesAhead_RecyclesTheOldest_AndBringsARareTile()
    {
        using var p = new Player(2, Player.Seasoned);
        p.Run();
        Transform tracks = Block_Respawner.Instance.transform;
        p.Drive(30);
        var active = tracks.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
        // After Drive(30) exactly three tiles stay active, none more than rareTileLength behind
        // the train, and the rare earth tile is among them.
        Assert.Equal(3, active.Count);
        Assert.All(active, t => Assert.True(t.position.z <= SphereZ + Block_Respawner.rareTileLength));
        Assert.Contains(active, t => t.name == "Tile_earth_6(Clone)");
        // A live pickup hangs under a parent tagged pikcup_position.
        Assert.Contains(PickupGenerator.Instance.Pickups, g => g.activeInHierarchy && g.transform.parent.CompareTag("pikcup_position"));
    }

    [Fact]
    public void Score_AddsTwentyABlock_RaisesTheSpeed_AndSavesTheTopScore()
    {
        using var p = new Player(3, Player.Seasoned);
        p.Run();
        Assert.Equal(3.5f, Move.instance.speed);
        p.Drive(30);
        int score = score_manager.Instance.score;
        // Scores above 200 that are multiples of 20 mean at least 220, that is eleven blocks.
        Assert.True(score > 200 && score % 20 == 0);
        Assert.True(Move.instance.speed > 3.5f);
        Assert.Contains($"top score={score}", p.Show("saved"));
    }

    [Fact]
    public void Pickups_AddACoinFuelAndTickets_WithTheirSoundsAndTexts()
    {
        // The extra FUEL_CONT=1 entry follows the Seasoned values.
        using var p = new Player(3, Player.Seasoned.Append("FUEL_CONT=1").ToArray());
        p.Run();
        string played = p.Drive(40);
        Assert.Contains("sound: Coin", played);
        Assert.Contains("sound: FuelCollect", played);
        Assert.Contains("sound: Ticket", played);
        // The run's coin count matches the saved count.
        Assert.Equal(UserRecord.GetCoins(), score_manager.Instance.coins);
        Assert.True(UserRecord.GetCoins() > 0 && UserRecord.GetFuelTank() > 0 && UserRecord.GetTickets() > 0);
        // On this earth run the tickets read out of 5, while the moon launch above shows out of
        // 10.
        Assert.Contains($"Tickets=\"{UserRecord.GetTickets()}/5\"", p.Show("texts"));
    }

    [Fact]
    public void StationUnlock_ShowsThePopup_PostsTheAchievement_AndCloses()
    {
        using var p = new Player(3, Player.Seasoned.Append("FUEL_CONT=1").Append("USER_TICKETS=4").ToArray());
        p.Run();
        // Starting at 4 tickets, the loop drives two units at a time, up to twenty times, until
        // the fifth ticket unlocks station 2.
        for (int i = 0; i < 20 && UserRecord.GetTickets() < 5; i++) p.Drive(2);
        Assert.Contains("UnlockText=\"Station 2 UNLOCKED\"", p.Show("texts"));
        p.Do("press PopupCloseBtn");
        Assert.DoesNotContain("LevelUnlock", p.Show("panels"));
        p.GameOver();
        // The achievement posted by the unlock appears on the page only after going home and
        // through the map.
        Assert.Contains("ACHIEVEMENT_ID_6", p.Do("press HomeBtn", "wait 5", "press MapGoBtn", "wait 2", "press AchievementsBtn"));
    }

    [Fact]
    public void Fuel_DrainsToTheWarningAndTip_ThenEndsTheGame()
    {
        // Without the Seasoned values the fuel tip has not been seen, so it appears at low fuel.
        using var p = new Player(3, "HELP_BLOCKROT=1", "HELP_AUTOMAKE=1", "HELPAUTO_TIMEROFF=1", "USER_COINS=10");
        p.Run();
        p.Drive(17.8f, refuel: false);
        Assert.Contains("FuelWarning, Tip_Fuel", p.Show("panels"));
        Assert.Contains("IngameText=\"Low fuel!\"", p.Show("texts"));
        // While the fuel tip is up, time is stopped, and the help refuel button starts it again.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("sound: Refill", p.Do("press HELP_FuelBtn"));
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("Tip_Fuel", p.Show("panels"));
        using var q = new Player(3, Player.Seasoned);
        q.Run();
        // With the tip already seen and no refuel, 26 units of driving empty the tank and end the
        // game.
        q.Drive(26, refuel: false);
        Assert.True(Move.instance.Isempty);
        Assert.True(GameManager.instance.IsPlayerDead);
    }

    [Fact]
    public void Refuel_FillsFromTheTank_ElseBuysWithCoins_ElseIsRefused()
    {
        using var p = new Player(Player.Seasoned.Append("FUEL_CONT=1").Append("USER_COINS=12").ToArray());
        p.Run();
        p.Drive(2);
        Assert.Contains("sound: Refill", p.Do("press FuelBtn"));
        // The first press empties the saved tank into a full gauge.
        Assert.Equal(1f, GameManager.instance.Fuel_Gauge.value, 2);
        Assert.Contains("fuel tank=0", p.Show("saved"));
        Assert.Contains("sound: Refill", p.Do("wait 1", "press FuelBtn"));
        // The second press finds the tank empty and buys fuel with coins, taking 12 down to 2, a
        // cost of 10.
        Assert.Contains("coins=2", p.Show("saved"));
        // A third press is refused: the tank is empty and 2 coins are too few.
        Assert.Contains("FuelBtn: refused, it is not interactable", p.Do("press FuelBtn"));
    }

    [Fact]
    public void AutoMaker_FreeFromTheTip_TurnsTheBlocksOpen_AndCountsDown()
    {
        using var p = new Player(4, "HELP_BLOCKROT=1", "HELP_FUELSYSTEM=1", "HELPAUTO_TIMEROFF=1");
        p.Run();
        p.Drive(5);
        Assert.Contains("Tip_AutoMaker", p.Show("panels"));
        p.Do("press HELP_AutoMakeBtn");
        Assert.True(Block_Respawner.Instance.IsAutomaker);
        // The auto maker starts at a count of 10 seconds.
        Assert.Contains("Seconds=\"10\"", p.Show("texts"));
        p.Do("wait 12");
        Assert.False(GameManager.instance.IsPlayerDead);
        // Twelve seconds later the count reads 4 and the train has not crashed.
        Assert.Contains("Seconds=\"4\"", p.Show("texts"));
        p.Do("wait 8.5");
        // After 8.5 seconds more the auto maker is off and its timer panel is gone.
        Assert.False(Block_Respawner.Instance.IsAutomaker);
        Assert.DoesNotContain("AutomakeTimer", p.Show("panels"));
        Assert.Contains("ACHIEVEMENT_ID_2", p.Do("wait 20", "press HomeBtn", "wait 4", "press AchievementsBtn"));
    }

    [Fact]
    public void SlowMotion_SwitchesCamera_ThenCompliments()
    {
        using var p = new Player(2, Player.Seasoned);
        p.Run();
        string played = "";
        // Drives in 0.35-unit steps, up to 200 times, until slow motion starts. The sound can fall
        // in the last step or the next 0.3 s, so both outputs are searched.
        for (int i = 0; i < 200 && !GameManager.instance.IsslowMotion; i++) played = p.Drive(0.35f);
        Assert.Contains("sound: Slow_mo", played + p.Do("wait 0.3"));
        // During slow motion the main camera is off and the first slow-motion camera is on.
        Assert.False(Camera_manager.Instance.Main_Camera.gameObject.activeSelf);
        Assert.True(Camera_manager.Instance.Slow_mo_Camera[0].gameObject.activeSelf);
        for (int i = 0; i < 40 && GameManager.instance.IsslowMotion; i++) p.Drive(0.35f);
        Assert.True(Camera_manager.Instance.Main_Camera.gameObject.activeSelf);
        // Once slow motion ends, the main camera is back and the in-game text is one of the
        // compliments.
        Assert.Contains(Ingame_text_manager.Instance.Complements, c => c == Ingame_text_manager.Instance.Ingame_txt.text);
        p.GameOver();
        Assert.Contains("ACHIEVEMENT_ID_3", p.Do("press HomeBtn", "wait 4", "press AchievementsBtn"));
    }

    [Fact]
    public void Crash_OnAClosedBlock_ShowsTheGameOverScores_AndCountsGames()
    {
        using var p = new Player(Player.Seasoned.Append("USER_PLAYGAMES_COUNTER=9").Append("USER_TOPSCORE=500").ToArray());
        p.Run();
        // With no tap the train reaches a closed block and crashes within 1.5 s.
        string crash = p.Do("wait 1.5");
        Assert.Contains("sound: Crash", crash);
        Assert.Contains(Ingame_text_manager.Instance.Crashed, c => Ingame_text_manager.Instance.Ingame_txt.text.StartsWith(c));
        // The game-over panel appears only after two more seconds, showing a score of 0 and the
        // saved best of 500.
        Assert.DoesNotContain("GameOver", p.Show("panels"));
        Assert.Contains("GameoverScore=\"0\" | GameoverBest=\"500\"", p.Do("wait 2", "show"));
        // The play counter starts at 9, and after this game the page lists ACHIEVEMENT_ID_8.
        Assert.Contains("ACHIEVEMENT_ID_8", p.Do("press HomeBtn", "wait 4", "press AchievementsBtn"));
    }

    [Fact]
    public void Restart_ResetsTheRunAndGoesAgain()
    {
        using var p = new Player(3, Player.Seasoned);
        p.Menu();
        float start = SphereZ;
        p.Do("tap Play", "wait 2.5");
        p.Drive(8);
        p.Do("wait 6", "press RestartBtn", "wait 0.2");
        Assert.Equal(0, score_manager.Instance.score);
        // Restart puts the score at 0 and the gauge at full, and puts the train back at its start
        // to within one unit.
        Assert.Equal(1f, GameManager.instance.Fuel_Gauge.value, 1);
        Assert.Equal(start, SphereZ, 0);
        p.Do("wait 1");
        Assert.True(SphereZ < start - 1);
        // After the restart three tiles are active again near the start.
        Assert.Equal(3, Block_Respawner.Instance.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.position.z > -100));
    }

    [Fact]
    public void Home_ReloadsIntoTheMenu_OrOpensTheMapAfterAnUnlock()
    {
        using var p = new Player(Player.Seasoned);
        p.Run();
        // Home from pause reloads the GamePlay scene, and the main menu is up by 1.5 s.
        Assert.Contains("scene loaded: GamePlay", p.Do("press PauseBtn", "press HomeBtn"));
        Assert.Contains("MainMenu", p.Do("wait 1.5", "show"));
        p.Do("tap Play", "wait 2.5");
        GameManager.instance.CanTeleport = true;
        // When CanTeleport is set, Home opens the map instead.
        Assert.Contains("Map", p.Do("press PauseBtn", "press HomeBtn", "show"));
    }

    [Fact]
    public void Pause_StopsAndResumes_AndTheAppPauseShowsIt_ButNotOverATip()
    {
        using var p = new Player(Player.Seasoned);
        p.Run();
        p.Do("press PauseBtn");
        float z = SphereZ;
        p.Do("wait 1");
        // While paused the train does not move, and Resume restarts it with the run sound.
        Assert.Equal(z, SphereZ);
        Assert.Contains("sound: Train_run", p.Do("press ResumeBtn", "wait 0.5"));
        Assert.True(SphereZ < z);
        // An app pause during a run opens the pause panel.
        Assert.Contains("Pause", p.Do("pause", "show"));
        using var q = new Player();
        q.Run();
        q.Do("pause");
        // A fresh player's first run waits on its tip, and an app pause then opens no pause panel.
        Assert.DoesNotContain("Pause", q.Show("panels"));
    }

    [Fact]
    public void Settings_TogglesSwitchTheSourcesInStep_AndAreSaved()
    {
        using var p = new Player(Player.Seasoned);
        p.Menu();
        p.Do("press SettingsBtn", "toggle Sound_Check", "toggle Music_Check");
        Assert.False(Sound_Manager.Instance.Sound_Check1.isOn);
        Assert.False(Sound_Manager.Instance.Music_Check1.isOn);
        // Switching sound off also disables the wipe source.
        Assert.False(Sound_Manager.Instance.Wipe_clip_src.enabled);
        p.Do("press SettingsCloseBtn");
        Assert.DoesNotContain("Settings", p.Show("panels"));
        p.Relaunch();
        p.Menu();
        // After a relaunch both toggles read off from the saved values, and no click sound plays.
        Assert.Contains("Sound_Check=off, Music_Check=off", p.Do("press SettingsBtn", "show"));
        Assert.DoesNotContain("sound: Click", p.Do("press SettingsCloseBtn", "tap Play"));
    }

    [Fact]
    public void Info_ShowsVersionAndCopyright_AndOpensThePrivacyPolicy()
    {
        using var p = new Player(Player.Seasoned);
        p.Menu();
        string texts = p.Do("press InfoBtn", "show");
        // The version text shows Application.version, which is 1.0.
        Assert.Contains("Version: 1.0", texts);
        Assert.Contains("CopyrightText=\"Copyright", texts);
        Assert.Contains("url opened: https://www.northwind.example/privacy-policy", p.Do("press PrivacyBtn"));
        p.Do("press InfoCloseBtn");
        Assert.DoesNotContain("Info", p.Show("panels"));
    }

    [Fact]
    public void BackKey_ClosesPanelsInOrder_GoesHome_OpensTheExitPopup_AndPauses()
    {
        using var p = new Player(Player.Seasoned);
        p.Menu();
        p.Do("press SettingsBtn", "press InfoBtn", "key escape");
        // One escape after opening Settings and Info leaves the main menu with Info.
        Assert.Contains("MainMenu, Info", p.Show("panels"));
        // Two more escapes leave the main menu with the exit popup.
        Assert.Contains("MainMenu, ExitPopup", p.Do("key escape", "key escape", "show"));
        p.Do("key escape", "press MapBtn");
        // Escape on the map reloads the GamePlay scene.
        Assert.Contains("scene loaded: GamePlay", p.Do("key escape"));
        p.Run();
        // During a run, escape pauses.
        Assert.Contains("Pause", p.Do("key escape", "show"));
    }

    [Fact]
    public void ExitPopup_NoClosesIt_YesQuits()
    {
        using var p = new Player(Player.Seasoned);
        p.Menu();
        Assert.DoesNotContain("ExitPopup", p.Do("key escape", "press ExitNoBtn", "show"));
        Assert.Contains("app quit", p.Do("key escape", "press ExitYesBtn"));
        // Pressing Yes logs the quit and sets the host's Quit flag.
        Assert.True(p.Host.Quit);
    }

    [Fact]
    public void Map_UnlocksStationsUpToTheLevel_AndAStationReloadsIntoIt()
    {
        using var p = new Player(Player.Seasoned.Append("USER_TICKETS=5").Append("_CRRTLEVEL_INDEX=1").ToArray());
        p.Menu();
        string buttons = p.Do("press MapBtn", "show");
        // With 5 tickets at level index 1, the Earth and Moon stations can be pressed and Mars
        // cannot, since it needs 10 tickets.
        Assert.Contains("StationEarthBtn, StationMoonBtn, StationMarsBtn (not interactable)", buttons);
        Assert.Contains("MarsTickets=\"10 Tickets need to Unlock this Station\"", buttons);
        Assert.Contains("scene loaded: GamePlay", p.Do("press StationMoonBtn"));
        Assert.Contains("stage=Stage_moon(Clone) skybox=Skybox_moon", p.Do("wait 1", "show"));
        // Pressing a station reloads the scene into that level's stage, skybox and tiles.
        Assert.Equal("Tile_moon_", Block_Respawner.Instance.transform.GetChild(0).name.Substring(0, 10));
    }

    [Fact]
    public void Travel_AfterTheTicketsReachMars_MovesToBothStationsInTurn()
    {
        using var p = new Player(Player.Seasoned.Append("USER_TICKETS=10").ToArray());
        p.Run();
        GameManager.instance.CanTeleport = true;
        p.Do("wait 4", "press RestartBtn");
        Transform icon = Teleport_Deport.instance.PlayerIcon.transform;
        // With 10 tickets and CanTeleport set, restart moves the level to moon and disables
        // MapGoBtn while the icon travels.
        Assert.Contains("level=moon", p.Do("wait 0.5", "show"));
        Assert.Contains("MapGoBtn (not interactable)", p.Show("buttons"));
        bool atMoon = false;
        // 300 frames of 0.017 s, about 5.1 s in all. The icon must pass checkpoint 1 and end on
        // checkpoint 2, with the level index at 2 and mars unlocked.
        for (int i = 0; i < 300; i++)
        {
            p.Do("wait 0.017");
            atMoon |= icon.position == Teleport_Deport.instance.CheckPoints[1].position;
        }
        Assert.True(atMoon);
        Assert.Equal(Teleport_Deport.instance.CheckPoints[2].position, icon.position);
        Assert.Equal(2, UserRecord.GetCurrentLevel_Index());
        Assert.Equal("mars", UserRecord.GetCrrtUnlkLevel());
        Assert.Contains("stage=Stage_mars(Clone)", p.Do("press MapGoBtn", "wait 1", "show"));
    }

    [Fact]
    public void Teleporter_CarriesTheTrainToItsDestination_AndPostsTheMoonAchievement()
    {
        using var p = new Player(2, Player.Seasoned.Append("CURRENT_LEVEL='moon'").Append("CURRENT_UNLOACKEDLEVEL='moon'").Append("_CRRTLEVEL_INDEX=1").ToArray());
        p.Run();
        // Drives in 0.35-unit steps, up to 160 times, until the teleporter takes the train.
        for (int i = 0; i < 160 && !GameManager.instance.IsTeleported; i++) p.Drive(0.35f);
        Assert.True(GameManager.instance.IsTeleported);
        Assert.False(Move.instance.gameObject.activeSelf);
        float z = SphereZ;
        p.Do("wait 3");
        // While hidden the train still advances more than 8 units in 3 s, then shows again 1.2 s
        // later with the teleport flag cleared.
        Assert.True(SphereZ < z - 8);
        p.Do("wait 1.2");
        Assert.True(Move.instance.gameObject.activeSelf);
        Assert.False(GameManager.instance.IsTeleported);
        p.GameOver();
        Assert.Contains("ACHIEVEMENT_ID_4", p.Do("press HomeBtn", "wait 4", "press AchievementsBtn"));
    }

    [Fact]
    public void DailyReward_ClaimsOnceADay_AndCountsTheCoinsUp()
    {
        using var p = new Player(Player.Seasoned.Append("USER_COINS=5").ToArray());
        p.Menu();
        p.Do("tap Wagon", "press ClaimBtn");
        Assert.Contains("ClaimBtn: refused, it is not interactable", p.Do("press ClaimBtn"));
        // The claim adds 100 coins, so 5 becomes 105 at once in the save, and a second press is
        // refused.
        Assert.Contains("coins=105", p.Show("saved"));
        Assert.Contains("MenuCoins=\"5\"", p.Do("key escape", "show"));
        // The menu text counts up: it still reads 5 right after closing and 105 six seconds later.
        Assert.Contains("MenuCoins=\"105\"", p.Do("wait 6", "show"));
        Assert.Equal(105, UserRecord.GetCoins());
        p.Do("tap Play", "wait 2.5");
        Assert.Equal(105, score_manager.Instance.coins);
        // The claim stays disabled on the next visit to the wagon.
        Assert.Contains("ClaimBtn (not interactable)", p.Do("wait 5", "press PauseBtn", "press HomeBtn", "wait 4", "tap Wagon", "show"));
    }

    [Fact]
    public void Leaderboard_PostsTheTopScore_OrShowsNoNetForTwoSeconds()
    {
        using var p = new Player(Player.Seasoned.Append("USER_TOPSCORE=340").ToArray());
        p.Menu();
        Assert.Contains("leaderboard page: LEADERBOARD_ID 340", p.Do("press LeaderboardBtn"));
        Assert.Contains("NoNet(Clone)", p.Do("net off", "press LeaderboardBtn", "show"));
        // With the net off, the leaderboard shows a NoNet copy that is gone 2.1 s later.
        Assert.DoesNotContain("NoNet", p.Do("wait 2.1", "show"));
    }

    [Fact]
    public void Achievements_SignsInWhenNeeded_AndShowsWhatWasPosted()
    {
        using var p = new Player("HELP_BLOCKROT=1", "HELP_AUTOMAKE=1", "HELPAUTO_TIMEROFF=1", "FUEL_CONT=2");
        p.Do("net off");
        p.Menu();
        string offline = p.Do("press AchievementsBtn", "show");
        Assert.Contains("NoNet(Clone)", offline);
        // Offline, achievements show NoNet and open no page.
        Assert.DoesNotContain("achievements page", offline);
        p.Do("net on", "tap Play", "wait 2.5", "press FuelBtn");
        p.GameOver();
        // A single refuel from the tank on a fresh save posts ACHIEVEMENT_ID_1 at 100%.
        Assert.Contains("achievements page: ACHIEVEMENT_ID_1 100%", p.Do("press HomeBtn", "wait 4", "press AchievementsBtn"));
    }

    [Fact]
    public void DebugReset_ClearsTheSavedProgress()
    {
        using var p = new Player("USER_COINS=70", "USER_TOPSCORE=900");
        p.Menu();
        Assert.Contains("score=0 top score=0 coins=0", p.Do("key r", "show"));
        // In a debug build, key r zeroes the score, top score and coins, and removes the coin key
        // from the saved file.
        Assert.DoesNotContain("USER_COINS", System.IO.File.ReadAllText(p.File));
        using var release = new Player("USER_COINS=70");
        release.Menu();
        // isDebugBuild is static and shared by every test, so it is put back even if the assert
        // fails.
        Debug.isDebugBuild = false;
        try { Assert.Contains("coins=70", release.Do("key r", "show")); }
        finally { Debug.isDebugBuild = true; }
    }

    [Fact]
    public void FpsText_ShowsFrameTimeAndRate()
    {
        using var p = new Player();
        // 16.7 ms is 1000 / 60.
        Assert.Contains("FPSText=\"16.7 ms (60 fps)\"", p.Do("wait 4", "show"));
    }

    [Fact]
    public void FindChildByRecursive_FindsANestedChild_OrNull()
    {
        using var p = new Player();
        p.Menu();
        Transform tile = Block_Respawner.Instance.transform.GetChild(0);
        Assert.Equal("Anchor", tile.FindChildByRecursive("Anchor").name);
        // The search reaches a child three levels down and gives null for a missing name.
        Assert.Same(tile.GetChild(0).GetChild(0).GetChild(0), tile.FindChildByRecursive("Clickable"));
        Assert.Null(tile.FindChildByRecursive("Nowhere"));
    }

    [Fact]
    public void GizmoLine_DrawsMagenta()
    {
        var line = new GameObject("Marker").AddComponent<GizmoLine>();
        // OnDrawGizmos is non-public and is invoked through reflection. The color it sets lives in
        // the static Gizmos.color.
        typeof(GizmoLine).GetMethod("OnDrawGizmos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(line, null);
        Assert.Equal(Color.magenta, Gizmos.color);
    }
}
