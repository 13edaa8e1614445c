/*
 * Each test drives scenes through the Game and Engine helpers: it loads scene 0, advances the
 * engine, sends clicks or keys, and then checks the text box or which objects exist. The boot test
 * needs the intro to step through two messages before the map scene appears. The map test checks
 * the generated grid and the player's start position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootWaitsForTwoClicksThenLoadsTheMap()
    {
        Game.Load(0);
        Engine.Run(15);
        Assert.StartsWith("Good morning, Captain.", Game.Text("TextBox"));
        Game.Click();
        Engine.Run(5);
        Assert.StartsWith("Every jump costs energy.", Game.Text("TextBox"));
        // After the first click the text has moved on but no GameManager exists yet, so one click
        // only advances the intro.
        Assert.Null(GameObject.Find("GameManager"));
        Game.Click();
        Engine.Run(5);
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.Null(GameObject.Find("Title"));
    }

    [Fact]
    public void EscapeLoadsTheMapAtOnce()
    {
        Game.Load(0);
        // The engine is never run here, so pressing escape alone loads the map scene.
        Game.Key("escape", 0);
        Assert.NotNull(GameObject.Find("GameManager"));
    }

    [Fact]
    public void MapHasNamedTilesStarsAndThePlayer()
    {
        GameManager gm = Game.Map();
        // Tile names follow position on a 10-unit grid: one step along x raises the number, and
        // one step along y changes the prefix.
        Assert.Equal("Alpha0", Game.Tile(-155, -95).Name);
        Assert.Equal("Alpha1", Game.Tile(-145, -95).Name);
        Assert.Equal("Beta116", Game.Tile(-155, -85).Name);
        WaypointSelect[] tiles = Engine.Active<WaypointSelect>().ToArray();
        Assert.True(tiles.Length > 10000);

        WaypointSelect[] stars = tiles.Where(t => t.tileType == "star").ToArray();
        Assert.NotEmpty(stars);
        // With 10-unit spacing, a 15-unit radius reaches both straight neighbours (distance 10)
        // and diagonal ones (about 14.1), so each star's full ring must be visible yellow planet
        // or atmo tiles.
        foreach (WaypointSelect star in stars)
            foreach (WaypointSelect near in tiles.Where(t => t != star && Vector3.Distance(t.transform.position, star.transform.position) < 15))
            {
                Assert.Contains(near.tileType, new[] { "planet", "atmo" });
                Assert.True(near.GetComponent<MeshRenderer>().enabled);
                Assert.Equal(Color.yellow, near.renderer.material.color);
            }
        Assert.Contains(tiles, t => t.tileType == "planet");
        Assert.Equal(new Vector3(5, 5, -5), gm.player.transform.position);
    }
}
