/*
 * Opens event boxes in the map level as a player would and checks their text, buttons and effects:
 * alerts, planet events kept on the tile, the one end screen at zero energy, passage choices and
 * tags, used-up one-off events and clamped stat updates. Game.Map reloads the level with Random
 * seeded to 7, so the draws repeat.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class EventTests
{
    [Fact]
    public void JumpToAClickedSpaceTileRaisesAnAlertThatCannotBeClosedEarly()
    {
        Game.Map();
        Game.Jump(25, 5);
        Assert.Equal("Alert", Game.Text("Label"));
        // Close is expected to refuse the click, and the box clone to stay.
        Assert.False(Engine.Click("Close"));
        Assert.NotNull(GameObject.Find("EventBox(Clone)"));
    }

    [Fact]
    public void PlanetEventIsSavedOnTheTileAndVisitShowsItAgain()
    {
        GameManager gm = Game.Map();
        // Setting the type before the jump makes the drawn event a planet one, and its title is
        // kept on the tile for the later visit.
        Game.Tile(25, 5).tileType = "planet";
        Game.Jump(25, 5);
        Assert.Equal("Planet", Game.Text("Label"));
        string title = Game.Tile(25, 5).eventTitle;
        Assert.Contains(title, new[] { "Survey", "Wreck" });
        Engine.Run(2);
        string text = Game.Text("Description");
        Assert.True(Engine.Click("Close"));
        // Removal from the scene shows only after a frame, as destroys take effect at the end of
        // one.
        Engine.Frame();
        Assert.Null(GameObject.Find("EventBox(Clone)"));

        // Visiting must load the same passage again, so the description matches the one read
        // before closing.
        Assert.True(Engine.Click("VisitPlanetButton"));
        Engine.Run(2);
        Assert.Equal(text, Game.Text("Description"));
    }

    [Fact]
    public void OutOfEnergyOpensTheEnergyPassageOnce()
    {
        GameManager gm = Game.Map();
        gm.playerState.Energy = 0;
        Engine.Run(1);
        Assert.True(gm.endGameBool);
        // Exactly one end screen must be active after a full second of frames, not one per frame
        // in which energy stayed at 0.
        Assert.Single(Engine.Active<EndGame>());
        Assert.Null(GameObject.Find("EventBox(Clone)"));
    }

    [Fact]
    public void StarEventIsAScan()
    {
        Game.Map();
        EventGenerator.instance.CreateEvent(3);
        Engine.Run(1);
        Assert.Equal("Scan", Game.Text("Label"));
        Assert.Equal("The star throws off bright flares." + System.Environment.NewLine, Game.Text("Description"));
        Assert.True(Engine.Click("Close"));
    }

    [Fact]
    public void TileHandlerRaisesAnAlertWhenThePlayerEnters()
    {
        GameManager gm = Game.Map();
        Game.Tile(25, 5).gameObject.AddComponent<TileHandler>();
        gm.player.transform.position = new Vector3(25, 5, -5);
        Engine.Frame();
        Assert.Equal("Alert", Game.Text("Label"));
    }

    [Fact]
    public void EndChoiceOrNoLinkGivesCloseThatClosesTheBox()
    {
        Game.Map();
        EventGenerator.instance.LoadEvent("Colony");
        Engine.Run(1);
        Assert.Equal("Close", Game.Text("Option1"));
        Assert.Equal("Wish them well", Game.Text("Option2"));
        Assert.True(Engine.Click("Option2"));
        Engine.Frame();
        Assert.Null(GameObject.Find("EventBox(Clone)"));

        // A passage with no links offers only Close in the first option; the empty second option
        // takes no click.
        EventGenerator.instance.LoadEvent("EndHarbour");
        Engine.Run(1);
        Assert.Equal(new[] { "Close", "", "", "" }, new[] { "Option1", "Option2", "Option3", "Option4" }.Select(Game.Text));
        Assert.False(Engine.Click("Option2"));
        Assert.True(Engine.Click("Option1"));
        Engine.Frame();
        Assert.Null(GameObject.Find("EventBox(Clone)"));
    }

    [Fact]
    public void ChoiceNavigatesAndRunsTheTagsOfThePassage()
    {
        GameManager gm = Game.Map();
        EventGenerator.instance.LoadEvent("Survey");
        Engine.Run(1);
        // The tags of the chosen passage add 15: oxygen goes from 50 to 65, and the visual shows
        // the Air sprite.
        gm.playerState.Oxygen = 50;
        Assert.True(Engine.Click("Option2"));
        Engine.Run(1);
        Assert.Equal("Clean air hisses into the tanks." + System.Environment.NewLine, Game.Text("Description"));
        Assert.Equal(65, gm.playerState.Oxygen);
        Assert.Equal("Air", Game.Box().Visual.sprite.name);
        Assert.True(Engine.Click("Option1"));
        Engine.Run(1);
        Assert.Equal("Send down the drone", Game.Text("Option1"));
    }

    [Fact]
    public void ShowMenuGoesBackToTheFirstPassage()
    {
        Game.Map();
        // With the seed fixed, the same draw reaches the Debris passage each run; 40 tries bound
        // the loop, and each miss is closed, with a frame to remove it, before the next draw.
        for (int i = 0; i < 40; i++)
        {
            EventGenerator.instance.CreateEvent(1);
            Engine.Run(1);
            if (Game.Text("Description").StartsWith("Debris")) break;
            Game.Box().CloseEvent();
            Engine.Frame();
        }
        Assert.True(Engine.Click("Option2"));
        Engine.Run(1);
        Assert.Equal("Debris drifts across the route." + System.Environment.NewLine, Game.Text("Description"));
        Assert.Equal("Steer through it", Game.Text("Option1"));
        Assert.Equal("Look again", Game.Text("Option2"));
    }

    [Fact]
    public void OneOffEventIsNotDrawnAgain()
    {
        GameManager gm = Game.Map();
        int signals = 0;
        for (int i = 0; i < 40; i++)
        {
            EventGenerator.instance.CreateEvent(1);
            if (Game.Text("Description").StartsWith("A")) signals++;
            Game.Box().CloseEvent();
            Engine.Frame();
        }
        Assert.Equal(1, signals);
        Assert.Equal(new[] { "Signal" }, gm.OneOffEvents);

        // Once every event of the story is a used one-off, no box opens.
        EventDatabase database = GameObject.Find("EventSystem").GetComponent<EventDatabase>();
        database.SpaceTile = new TweeParser(new TextAsset(":: Signal [Event OneOff]\nA faint signal."));
        database.SpaceTile.Parse();
        // Wait gives false if CreateEvent has not returned within 5000 ms, so a draw that keeps
        // looking for an unused event fails the test instead of hanging it.
        Assert.True(Task.Run(() => EventGenerator.instance.CreateEvent(1)).Wait(5000));
        Engine.Frame();
        Assert.Null(GameObject.Find("EventBox(Clone)"));
        Assert.False(gm.EventLoaded);
    }

    [Fact]
    public void UpdatesReadTheSignAndClamp()
    {
        GameManager gm = Game.Map();
        PlayerState state = gm.playerState;
        gm.UpdateEnergy("-10");
        gm.UpdateHull("-20");
        gm.UpdateOxygen("-30");
        // From 100, amounts of -10, -20 and -30 leave 90, 80 and 70; the following +15, +25 and
        // +35 reach 105 each and clamp to 100.
        Assert.Equal(new float[] { 90, 80, 70 }, new[] { state.Energy, state.Hull, state.Oxygen });
        gm.UpdateEnergy("15");
        gm.UpdateHull("25");
        gm.UpdateOxygen("35");
        Assert.Equal(new float[] { 100, 100, 100 }, new[] { state.Energy, state.Hull, state.Oxygen });
        // A suffixed text such as -10.0f still counts as -10, and 5 - 10 clamps to 0.
        gm.UpdateEnergy("-10.0f");
        Assert.Equal(90, state.Energy);
        state.Energy = 5;
        gm.UpdateEnergy("-10");
        Assert.Equal(0, state.Energy);
    }
}
