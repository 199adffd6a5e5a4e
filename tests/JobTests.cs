using Xunit;

/// <summary>One short test a job of ../shared/jobs.md, through the host as a player uses it.</summary>
public class JobTests
{
    [Fact]
    public void Launch_ShowsMenuPlayAndWagonWithSavedValues()
    {
        using var p = new Player("USER_COINS=42", "USER_TICKETS=2", "FUEL_CONT=3", "SOUND=1", "CURRENT_LEVEL='moon'", "CURRENT_UNLOACKEDLEVEL='moon'", "_CRRTLEVEL_INDEX=1");
        Assert.Contains("scene loaded: GamePlay", p.Do("wait 2.5"));
        Assert.DoesNotContain("MainMenu", p.Show("panels"));
        Assert.Contains("nothing to tap there", p.Do("tap Play"));
        p.Menu();
        Assert.Contains("MainMenu", p.Show("panels"));
        Assert.Contains("MenuCoins=\"42\"", p.Show("texts"));
        Assert.Contains("DailyReward", p.Do("tap Wagon", "show"));
        p.Do("key escape");
        Assert.Contains("FuelCount=\"3\"", p.Do("tap Play", "wait 2.5", "show"));
        Assert.Contains("Tickets=\"2/10\"", p.Show("texts"));
        Assert.Contains("Sound_Check1=off", p.Do("press PauseBtn", "show"));
        Assert.Contains("stage=Stage_moon(Clone) skybox=Skybox_moon sky=RGBA(0.60", p.Show("world"));
    }
}
