using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Drives the example's levels as a player would: levels, frames, pointer, clicks and keys.</summary>
static class Game
{
    public static void Load(int level)
    {
        Engine.Reset();
        Levels.Register();
        UnityEngine.Random.seed = 7;
        Application.LoadLevel(level);
        Engine.Run(0.5f);
    }

    public static GameManager Map()
    {
        Load(1);
        return GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    public static WaypointSelect Tile(float x, float y)
    {
        return Engine.Active<WaypointSelect>().First(t => t.transform.position.x == x && t.transform.position.y == y);
    }

    /// <summary>Puts the pointer over world (x, y) through the main camera.</summary>
    public static void Point(float x, float y)
    {
        Camera cam = Camera.main;
        Vector3 c = cam.transform.position;
        Engine.pointer = new Vector3(800 + (x - c.x) * 500 / cam.orthographicSize, 500 + (y - c.y) * 500 / cam.orthographicSize, 0);
        Engine.Frame();
    }

    public static void Click()
    {
        Engine.leftButton = true;
        Engine.Frame();
        Engine.leftButton = false;
        Engine.Frame();
    }

    public static void Key(string name, float seconds)
    {
        Engine.keys.Add(name);
        Engine.Run(seconds);
        Engine.keys.Remove(name);
    }

    /// <summary>Clicks the tile at world (x, y), then jumps with Space.</summary>
    public static void Jump(float x, float y)
    {
        Point(x, y);
        Click();
        Key("space", 0);
        Engine.Run(0.2f);
    }

    public static EventBoxHandler Box() { return GameObject.Find("EventBox(Clone)").GetComponent<EventBoxHandler>(); }
}
