using UnityEngine;

/// <summary>
/// Parses the three event story files once when loaded, so every event box shares the same parsed
/// data.
/// </summary>
public class EventDatabase : MonoBehaviour {

    // This holds lists for the different types of events
	
    public TweeParser SpaceTile;
    public TweeParser PlanetTile;
    public TweeParser StarTile;
	
	public TextAsset SpaceAsset;
    public TextAsset PlanetAsset;
    public TextAsset StarAsset;
	// Use this for initialization
	void Awake () {
        // Each asset must be assigned in the inspector before Awake runs.
        SpaceTile = new TweeParser(SpaceAsset);
        PlanetTile = new TweeParser(PlanetAsset);
        StarTile = new TweeParser(StarAsset);

        SpaceTile.Parse();
        PlanetTile.Parse();
        StarTile.Parse();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
