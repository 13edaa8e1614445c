/*
 * Handles input and player contact for one map tile. A single click that is not a camera drag adds
 * the tile as a waypoint and moves the jump overlay to it, and a double click runs the queued
 * waypoints. Hovering shows scan info and, on plain space tiles, briefly shows the tile. When the
 * player touches the tile, it is marked visited and made the current tile. If the tile was
 * clicked, the GameManager is handed the tile's type and event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WaypointSelect : MonoBehaviour {

    public string tileType;
    public string eventTitle;
    public string Name;
    private bool clicked;
    private bool visited;
    private GameManager gameManager;
    private Color origColor; 

    private Vector3 clickPos; //Camera position when a mouse click is first received
    private GameObject Self;

    //Handler for double click methods , see below
    private float DoubleClickStart;

	// Use this for initialization
	void Awake () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        clicked = false;
        
        Self = gameObject;
	}
    //Called when the object is first click on
    void OnMouseDown()
    {
        // The camera position at press time lets OnMouseUp tell a click from a camera drag.
        clickPos = Camera.main.transform.position;
    }

    //Called when mouse button is released over an object, after being pressed
    void OnMouseUp()
    {
        // Clicks do nothing after the game ends. Clicks that land on UI are ignored only while an
        // event is loaded; otherwise the two branches below match.
        if (!gameManager.endGameBool)
        {
            if (gameManager.EventLoaded)
            {
                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    // A release within 0.3 seconds of the last click's release counts as a double
                    // click.
                    if ((Time.time - DoubleClickStart) < 0.3f)
                    {
                        OnDoubleClick();
                        // Setting -1 keeps a third quick click from counting as another double
                        // click, because the time gap becomes at least 1 second.
                        DoubleClickStart = -1;
                    }
                    else
                    {
                        //Transform Check
                        if (Vector3.Distance(clickPos, Camera.main.transform.position) < 20.0f)
                        {
                            // The GameManager is taken from the parent's GMFinder, the TileMap
                            // object set up by MapGenerator.
                            gameManager = transform.parent.GetComponent<GMFinder>().gameManager;
                            gameManager.AddWaypoint(gameObject);
                            clicked = true;
                            gameManager.JumpOverlayToLocation(transform.position, Name);

                        }
                        // The timer restarts even after a drag, so a drag followed quickly by a
                        // click still counts as a double click.
                        DoubleClickStart = Time.time;
                    }
                }
            }
            else
            {
                if ((Time.time - DoubleClickStart) < 0.3f)
                {
                    OnDoubleClick();
                    DoubleClickStart = -1;
                }
                else
                {
                    //Transform Check
                    if (Vector3.Distance(clickPos, Camera.main.transform.position) < 20.0f)
                    {
                        gameManager = transform.parent.GetComponent<GMFinder>().gameManager;
                        gameManager.AddWaypoint(gameObject);
                        clicked = true;
                        gameManager.JumpOverlayToLocation(transform.position, Name);

                    }
                    DoubleClickStart = Time.time;
                }
            }
        }

    }
    private void OnDoubleClick()
    {
        gameManager.ExecuteWaypoints();
    }


    void OnMouseEnter()
    {
        gameManager.UpdateScan(Name, tileType, visited);
        // Space tiles are hidden until hovered. Tiles that a star turned into atmo or planet keep
        // their renderer when the pointer leaves.
        if (tileType == "space")
            GetComponent<MeshRenderer>().enabled = true;
    }

    void OnMouseExit()
    {
        gameManager.DeleteScan();
        if (tileType == "space")
            GetComponent<MeshRenderer>().enabled = false;
    }

    void OnTriggerStay(Collider other)
    {
        // This repeats on every physics step while the player stays inside, keeping the tile
        // current.
        if (other.gameObject.tag == "Player")
        {  
                visited = true;
                gameManager.SetCurrentTile(Self, eventTitle);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The visit button appears only on tiles that have an event title.
            if(eventTitle != string.Empty)
            {
                gameManager.VisitPlanetButton.SetActive(true);
            }
            else
            {
                gameManager.VisitPlanetButton.SetActive(false);
            }
            visited = true;
            gameManager.SetCurrentTile(Self, eventTitle);
        }

        // The audio call and the event handoff below run for any collider that enters, not only
        // the player.
        if (tileType == "space")
            transform.parent.GetComponent<GMFinder>().gameManager.AudioToPlayer();

        // The event is handed off only if the tile was picked with a single click.
        if (clicked)
            gameManager.EventHandoff(tileType, eventTitle, gameObject);
    }
    
}
