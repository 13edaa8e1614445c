/*
 * Builds the star map when the scene starts: it lays tile prefabs in a grid from the camera's
 * bottom-left corner out to 1000 units on x and y, and turns some tiles into stars. Awake creates
 * a parent TileMap object that carries a GMFinder, so tiles can reach the GameManager later. Start
 * measures one tile and then lays out the grid row by row. One countdown runs across the whole
 * layout and spaces out the star attempts. After the grid is done, the stars are moved off the
 * raycast layer and the player is placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapGenerator : MonoBehaviour {

    public GameObject TileGrid;
    public GameObject Star;
    public Camera Cam;

    private Vector2 TileExt;
    public Vector2 TileSize;
    private Vector3 startPos;
    private Vector2 currentPos;
    private Quaternion tileRotate;
    private GameObject TileMap;

    private GameObject tile;
    private Vector2 mapEnd;

    private int tilesToStar;

    private bool starMade = false;

    private GameObject star;
    private Vector3 starLocation;

    private List<GameObject> stars;
    private List<GameObject> tilesAroundStar;

    private StarScript starScript;

    private float mapWidth;
    private float mapHeight;

    public GMFinder gmFinder;
    WaypointSelect CurrentTile;

    private int nameIndex;
    private int nameNum;
    public List<string> Name1 = new List<string>();


    // Use this for initialization
    void Awake() {
        tileRotate = Quaternion.Euler(270, 0, 0);
        TileMap = new GameObject("TileMap");
        TileMap.transform.parent = GameObject.Find("MainScene").transform;
        // WaypointSelect finds the GameManager through this GMFinder on each tile's parent, so
        // every tile must stay a child of TileMap.
        gmFinder = TileMap.AddComponent<GMFinder>();
        gmFinder.gameManager = GetComponent<GameManager>();
        mapEnd = Cam.ViewportToWorldPoint(new Vector3(1, 1, 1));
        stars = new List<GameObject>();
        tilesAroundStar = new List<GameObject>();

        // The star check runs once this count reaches 0, so the 201st tile is the first star
        // candidate.
        tilesToStar = 200;
        mapWidth = 1000;
        mapHeight = 1000;

    }

    void Start() {
        // This must run before GenerateMap, because GenerateMap spaces the tiles by TileSize.
        GetTileProperties();
        GenerateMap();

    }

    public float TileLength {
        get { return TileSize.x; }
    }

    private void GetTileProperties()
    {
        GameObject probe = (GameObject)Instantiate(TileGrid, Vector3.zero, Quaternion.identity);

        TileExt = new Vector2(probe.gameObject.renderer.bounds.extents.x, probe.gameObject.renderer.bounds.extents.x);
        // The unrotated probe's z-size becomes the y spacing, because tiles are placed with a 270
        // degree x rotation, which turns local z into world y.
        TileSize = new Vector2(probe.gameObject.renderer.bounds.size.x, probe.gameObject.renderer.bounds.size.z);
        Destroy(probe);
    }

    private void GenerateMap()
    {
        // TileSize is cast to (x, z, 0), so half a tile shifts the first tile's centre in from the
        // view corner.
        startPos = Cam.ViewportToWorldPoint(new Vector3(0, 0, 0)) + (Vector3)TileSize/2;
        currentPos = startPos;
        nameIndex = 0;
        nameNum = 0;
        while (currentPos.y < mapHeight) {
            while (currentPos.x < mapWidth) {
                tile = (GameObject)Instantiate(TileGrid, currentPos, tileRotate);
                tile.transform.parent = TileMap.transform;
                currentPos.x = tile.transform.position.x + TileSize.x;
                CurrentTile = tile.GetComponent<WaypointSelect>();
                CurrentTile.tileType = "space";
                // The running count is not reset between rows. With Name1 {"A","B"}, the rows read
                // A0, A1 and so on, then B followed by the count, then A again. Name1 needs at
                // least one entry.
                CurrentTile.Name = Name1[nameIndex] + nameNum;
                StarCheck();
                nameNum++;
            }
            currentPos.x = startPos.x;
            currentPos.y = tile.transform.position.y + TileSize.y;
            
            if (nameIndex < Name1.Count - 1)
            {
                nameIndex++;
            }
            else
            {
                nameIndex = 0;
            }
        }
        MakePoIs();
       
    }

    private void StarCheck()
    {
        if (tilesToStar <= 0)
        {
            // When a check is due, a star appears with a 30 percent chance.
            if (Random.value >= 0.7)
            {
                tile.GetComponent<WaypointSelect>().tileType = "star";
                tile.renderer.material.color = Color.yellow;
                star = (GameObject)Instantiate(Star, currentPos, tileRotate);
                star.transform.parent = tile.transform;
                star.transform.position = tile.transform.position;
                stars.Add(star);
                // Each branch draws a new random value, so the gaps are 397, 306 and 249 tiles
                // with chances 0.2, 0.4 and 0.4.
                if (Random.value > 0.8)
                {
                    tilesToStar = 397;
                }
                else if (Random.value > 0.5)
                {
                    tilesToStar = 306;
                }
                else
                {
                    tilesToStar = 249;
                }

            }
            else
            {
                tilesToStar = 100;
            }
            
        }
        // This runs on every tile, including right after a reset, so setting 100 puts the next
        // check exactly 100 tiles later.
        tilesToStar --;
        
    }

    void MakePoIs()
    {
        foreach (GameObject star in stars)
        {
            // Layer 2 is Unity's built-in Ignore Raycast layer, so clicks pass through the star to
            // the tile under it.
            star.layer = 2;
        }
        this.Finish();
    }

    public void Finish()
    {
        gmFinder.gameManager.player.transform.position = new Vector3(5.0f,5.0f,-5.0f);
    }

}
