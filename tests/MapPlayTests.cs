/*
 * Plays the map level through pointer, button, wheel and keys: picking and panning, zoom limits,
 * hover scans, planning a jump, jumping by double click or Space, and the date. The expected
 * numbers fit a cost of 0.4 % energy and one day per world unit jumped, from a player starting at
 * (5, 5).
 */
using UnityEngine;
using Xunit;

public class MapPlayTests
{
    [Fact]
    public void ClickMovesTheCursorDragPansAndWheelZoomsWithin100To500()
    {
        Game.Map();
        Camera cam = Camera.main;
        Engine.pointer = new Vector3(850, 625, 0);
        Engine.Frame();
        Engine.leftButton = true;
        Engine.Frame();
        // The cursor is read while the button is still held, before the drag moves the camera.
        Assert.Equal(new Vector3(10, 25, -10), GameObject.Find("Cursor").transform.position);
        Engine.pointer = new Vector3(950, 665, 0);
        Engine.Frame();
        Engine.leftButton = false;
        Engine.Frame();
        Assert.Equal(new Vector3(-150, -60, -10), cam.transform.position);

        // A second of scrolling reaches each limit, so the sizes show the clamps at 500 outward
        // and 100 inward.
        Engine.scroll = -1;
        Engine.Run(1);
        Assert.Equal(500, cam.orthographicSize);
        Engine.scroll = 1;
        Engine.Run(1);
        Assert.Equal(100, cam.orthographicSize);
    }

    [Fact]
    public void HoverShowsTheScanAndLeavingClearsIt()
    {
        Game.Map();
        Game.Point(25, 5);
        string nl = System.Environment.NewLine;
        Assert.Equal("GRID: Beta1178" + nl + "TYPE: space" + nl + "VISITED: False", Game.Text("Scan"));
        Assert.True(Game.Tile(25, 5).GetComponent<MeshRenderer>().enabled);
        Game.Point(35, 5);
        Game.Point(30, 0);
        Assert.Equal("", Game.Text("Scan"));
        Assert.False(Game.Tile(25, 5).GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void ClickPlansAJumpAndTooFarDropsIt()
    {
        GameManager gm = Game.Map();
        Game.Point(25, 5);
        Game.Click();
        Assert.Equal("GRID: Beta1178", Game.Text("GridText"));
        // From the player at (5, 5), the 20 units to x 25 cost 8 %.
        Assert.Equal("ENERGY USAGE: 8 %", Game.Text("UsageText"));

        // Usage at or above the energy left reads TOO FAR; 100 or more drops the target.
        gm.playerState.Energy = 50;
        // 150 units cost 60 %, at or above the 50 % left.
        Game.Point(155, 5);
        Game.Click();
        Assert.Equal("TOO FAR", Game.Text("UsageText"));
        Engine.scroll = -1;
        Engine.Run(1);
        Engine.scroll = 0;
        // At size 500 Game.Point moves one pixel per unit instead of five, keeping the pointer for
        // x 305 nearer the middle of the 1600-pixel screen; 300 units would cost 120 %, so Space
        // must leave the player in place.
        Game.Point(305, 5);
        Game.Click();
        Assert.Equal("TOO FAR", Game.Text("UsageText"));
        Game.Key("space", 0.2f);
        Assert.Equal(new Vector3(5, 5, -5), gm.player.transform.position);
    }

    [Fact]
    public void DoubleClickAndSpaceJump()
    {
        GameManager gm = Game.Map();
        Engine.Run(0.5f);
        Game.Point(25, 5);
        Game.Click();
        Game.Click();
        Engine.Frame();
        // Two clicks on the same tile jump without Space, and the camera follows to the tile at
        // its own z of -10.
        Assert.Equal(new Vector3(25, 5, -5), gm.player.transform.position);
        Assert.Equal(new Vector3(25, 5, -10), Camera.main.transform.position);
        Assert.Equal("Energy: 92%", Game.Text("EnergyText"));
        Assert.StartsWith("DATE: 2124.1.2.", Game.Text("DateLabel"));

        Game.Jump(45, 5);
        Assert.Equal(new Vector3(45, 5, -5), gm.player.transform.position);
        Assert.Equal("Energy: 84%", Game.Text("EnergyText"));
        Assert.StartsWith("DATE: 2124.1.22.", Game.Text("DateLabel"));
    }

    [Fact]
    public void EnergyOfAJumpDependsOnTheTilesAndIsClamped()
    {
        GameManager gm = Game.Map();
        PlayerState state = gm.playerState;
        // Each hop is a multiple of 20 units and costs or restores 0.4 per unit: 20 gives 8, 80
        // gives 32 and 100 gives 40.
        Game.Tile(5, 5).tileType = "atmo";
        Game.Tile(25, 5).tileType = "atmo";
        Game.Tile(105, 5).tileType = "atmo";
        state.Energy = 50;
        Game.Jump(25, 5);
        Assert.Equal(58, state.Energy); // short hop between non-space tiles restores
        Game.Jump(105, 5);
        Assert.Equal(26, state.Energy); // long hop between non-space tiles costs
        Game.Jump(125, 5);
        Assert.Equal(18, state.Energy); // non-space to space costs
        state.Energy = 98;
        Game.Jump(105, 5);
        Assert.Equal(90, state.Energy); // from a space tile costs, even to a non-space one
        Game.Tile(85, 5).tileType = "atmo";
        state.Energy = 96;
        Game.Jump(85, 5);
        Assert.Equal(100, state.Energy); // clamped at the top
        state.Energy = 10;
        Game.Jump(-15, 5);
        Assert.Equal(0, state.Energy); // and at 0
    }

    [Fact]
    public void DateCarriesWholeMonthsAndYearsKeepingTheRest()
    {
        GameManager gm = Game.Map();
        // Months count 30 days and years 12 months: 12.12 plus 25 days is 1.7, plus 200 is 7.27
        // (207 days is 6 months and 27), plus 400 is 2125.9.7.
        gm.UpdateClock(25);
        Engine.Frame();
        Assert.StartsWith("DATE: 2124.1.7.", Game.Text("DateLabel"));
        gm.UpdateClock(200);
        Engine.Frame();
        Assert.StartsWith("DATE: 2124.7.27.", Game.Text("DateLabel"));
        gm.UpdateClock(400);
        Engine.Frame();
        Assert.StartsWith("DATE: 2125.9.7.", Game.Text("DateLabel"));
    }
}
