/*
 * Lands on a planet through the Landing event and checks the planet level loaded over the map, its
 * date and scan, drone energy, the three ways back to the map, and the end screen the Colony event
 * leads to.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlanetTests
{
    static readonly string nl = System.Environment.NewLine;

    static void Land()
    {
        EventGenerator.instance.LoadEvent("Landing");
        Engine.Run(3.2f);
        Assert.NotNull(GameObject.Find("PlanetScene"));
        Assert.Null(GameObject.Find("MainScene"));
        Assert.Null(GameObject.Find("EventBox(Clone)"));
    }

    static void AssertBackOnTheMap()
    {
        // One frame lets the swap back to the map take effect before the scenes are checked.
        Engine.Frame();
        Assert.Null(GameObject.Find("PlanetScene"));
        Assert.NotNull(GameObject.Find("MainScene"));
        Assert.NotNull(GameObject.Find("EventBox(Clone)"));
        Game.Box().CloseEvent();
        Engine.Frame();
    }

    [Fact]
    public void PlanetLoadsOverTheMapDrainsTheDroneAndEachWayLeads()
    {
        GameManager gm = Game.Map();
        Land();
        Assert.StartsWith("DATE: 2123.12.12.", Game.Text("PlanetDate"));
        gm.UpdateClock(20);
        Engine.Run(1);
        // 20 days on from 12.12 carries into the next year: day 32 is the 2nd of month 13, which
        // becomes month 1 of 2124.
        Assert.StartsWith("DATE: 2124.1.2.", Game.Text("PlanetDate"));
        Assert.Equal("SURFACE SCAN" + nl + "AIR: THIN" + nl + "GROUND: ROCK", Game.Text("RightText"));
        Game.Key("w", 1);
        // One second of W drains 0.015 of the bar, compared to three places.
        Assert.Equal(0.985f, GameObject.Find("DroneEnergyBar").GetComponent<Slider>().value, 3);
        Assert.StartsWith("DRONE ACTIVE" + nl + "Energy: 98.5", Game.Text("DroneLabel"));
        Game.Key("escape", 0);
        AssertBackOnTheMap();
        Assert.StartsWith("DATE: 2124.1.2.", Game.Text("DateLabel"));

        Land();
        Assert.True(Engine.Click("Leave"));
        AssertBackOnTheMap();

        Land();
        Screen.lockCursor = true;
        // Setting the bar almost empty makes a short move drain it, which is expected to free the
        // cursor and end the landing.
        GameObject.Find("DroneEnergyBar").GetComponent<Slider>().value = 0.001f;
        Game.Key("d", 0.2f);
        Assert.False(Screen.lockCursor);
        AssertBackOnTheMap();
    }

    [Fact]
    public void ColonyShowsEndGameWhichTellsTheFatesAndQuits()
    {
        GameManager gm = Game.Map();
        EventGenerator.instance.LoadEvent("Colony");
        Engine.Run(1);
        Assert.Equal(new[] { "They built a harbour town by a green sea." + nl }, gm.endText); // only End links
        Assert.Same(gm.PlanetHabitable, gm.CurrentTile.renderer.material.mainTexture);
        Assert.True(Engine.Click("EndGameButton"));
        Engine.Run(20);
        string message = Game.Text("Message");
        Assert.StartsWith("A fter 0 days the Traveler mission ended." + nl + "The Traveler helped to establish 1 colonies.", message);
        Assert.Contains(nl + "They built a harbour town by a green sea." + nl + "This is all", message);
        Assert.EndsWith(nl + "//Click LEFT MOUSE BUTTON to Continue//", message);

        Game.Click();
        Engine.Run(15);
        Assert.EndsWith("Music\r\n//Click LEFT MOUSE BUTTON to Quit//", Game.Text("Message"));
        Assert.False(Engine.quit);
        Game.Click();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EndScreenCountsEachFateAsAColonyAndClearsAfterSix()
    {
        GameManager gm = Game.Map();
        // Seven fates go straight into endText, so the count in the message comes from that list,
        // not from events played.
        for (int i = 1; i <= 7; i++) gm.endText.Add("Fate " + i + "." + nl);
        gm.EndGame();
        Engine.Run(8);
        Assert.Contains("establish 7 colonies.", Game.Text("Message"));
        // After 14 more seconds the message is expected to start at the seventh fate.
        Engine.Run(14);
        Assert.StartsWith("Fate 7." + nl, Game.Text("Message"));
    }
}
