/*
 * Central game state: moves the player between selected map tiles, charging energy and advancing
 * the in-game date for each jump, and mirrors energy and hull on sliders and labels every frame.
 * It sends tile arrivals to the event generator and receives tag commands from event boxes by
 * SendMessage under the same method names, such as UpdateEnergy, MarkHabitable and LoadPlanet. It
 * also loads and unloads the additive planet scene. Once the ending is triggered, it hands the
 * collected ending texts and the day count to the EndGame sequence, and endGameBool then stops
 * jumps and the out-of-energy event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	
	public float energyDecreaseOnMove;
	public GameObject oxygenSlider;
	public GameObject energySlider;
	public GameObject hullSlider;
	public GameObject energyText;
	public GameObject hullText;
	public GameObject player;
	
	private GameObject waypoint;
	public List<GameObject> waypoints;
	
	public PlayerState playerState;

	public CameraPan cameraScript;

	public Text DateLabel;

	public GameObject spaceBGAudio;
	public GameObject jumpOverlay;
    public GameObject endGamePrefab;

	public Texture Planet;
    public Texture PlanetHabitable;

	private MapGenerator mapGenerator;
	
	private Color prevColor;
	
	private float oxy,nrg,hul;
	
	private Slider oxySlider, nrgSlider, hulSlider;
	
	private Text oxyText, nrgText, hulText;
	
	private EventGenerator eventGenerator;

    private int type;
    public bool endGameBool;
	private EndGame endHandler;
	
	private GameObject endBox;
	public GameObject CurrentTile;

    public GameObject mainScene;
    public GameObject planetScene;
    public Camera mainCamera;
    public Camera PlanetPlayerCamera;
    public GameObject mainPlayer;
	private GameObject overlay;
    public Material defaultSkybox;
	public List<string> OneOffEvents = new List<string>();

    public Text CurrentDateLabel;
    public Text Scan;
    public GameObject VisitPlanetButton;
    public string CurrentTileTitle;
    public bool EventLoaded;

	private int DateYear;
	private int DateMonth;
	private int DateDay;
    private string EnergyPassage;
    private GameObject eventBox;

    public GameObject EndGameButton;

    public List<string> endText = new List<string>();

    private int totalDays = 0;


	
	// Use this for initialization
	void Awake () {
        endGameBool = false;
        VisitPlanetButton.SetActive(false);
        totalDays = 0;
        EnergyPassage = "Energy";
        
        EventLoaded = false;
        CurrentDateLabel = DateLabel;
		DateYear = 2123;
		DateMonth = 12;
		DateDay = 12;

        RenderSettings.fog = false;
		
		waypoints = new List<GameObject>();
		waypoint = null;
		
		playerState = player.GetComponent<PlayerState>();
		
		nrgSlider = energySlider.GetComponent<Slider>();
		hulSlider = hullSlider.GetComponent<Slider>();
		nrgText = energyText.GetComponent<Text>();
		hulText = hullText.GetComponent<Text>();
		
		mapGenerator = GetComponent<MapGenerator>();
		
		cameraScript = Camera.main.GetComponent<CameraPan>();
		
		eventGenerator = GetComponent<EventGenerator>();

	}

	/// <summary>
	/// A new Clock coroutine each frame rewrites the date label with the game date and the real
	/// time of day.
	/// </summary>
	void Update(){
		System.DateTime TimeUpdate = System.DateTime.Now;
		StartCoroutine(Clock(TimeUpdate));
		nrg = playerState.Energy;
		hul = playerState.Hull;

        

        // Holding space repeats the jump every frame, since the waypoint is kept after a jump.
        if (waypoint != null && Input.GetKey("space") && !endGameBool)
        {
            Destroy(overlay);
            ExecuteWaypoints();
        }

        if(waypoint != null){
		    nrgSlider.value = nrg/100;
		}
		hulSlider.value = hul/100;
        nrgText.text = "Energy: " + nrg.ToString() + "%";
        hulText.text = "Hull: " + hul.ToString() + "%";

        
        // Instantiating the box runs its Awake at once, which sets EventLoaded, so this does not
        // reopen the passage every frame while that box is open.
        if(playerState.Energy == 0 && !EventLoaded && !endGameBool)
        {
            eventGenerator.LoadEvent(EnergyPassage);
        }
	}
	
	/// <summary>
	/// CurrentTile is the tile being left and waypoint is the target; both must be set.
	/// </summary>
	public void ExecuteWaypoints () {
		
		if(waypoint != null){
			
			WaypointSelect waypointObj = waypoint.GetComponent<WaypointSelect>();
			WaypointSelect tileObj = CurrentTile.GetComponent<WaypointSelect>();

			float distance, sameYdistance;

			distance = Vector3.Distance(player.transform.position,waypoint.transform.position);
			

			sameYdistance = Mathf.Abs(player.transform.position.y - waypoint.transform.position.y);
			float sameXdistance = Mathf.Abs(player.transform.position.x - waypoint.transform.position.x);


			// Days advance by grid distance: a move of 30 across and 20 up adds 50 days.
			float totalDist = sameXdistance + sameYdistance;


			UpdateClock(totalDist);

			player.transform.position = waypoint.transform.position;

			// Cost uses straight-line distance in tiles: 30 units with TileSize.x 10 and
			// energyDecreaseOnMove 5 gives floor(3 * 5) = 15.
			float changeInEnergy = Mathf.FloorToInt((distance/mapGenerator.TileSize.x)*energyDecreaseOnMove);

			// Between two non-space tiles, jumps longer than 50 units cost energy and shorter ones
			// restore the same amount. Leaving a non-space tile for space costs energy, and so
			// does every jump that starts in space.
			if(tileObj.tileType != "space" && waypointObj.tileType != "space"){
				
				if(distance > 50){ 
                    playerState.Energy -= changeInEnergy;
                }else{ playerState.Energy += changeInEnergy; }
			}

			if(tileObj.tileType != "space" && waypointObj.tileType == "space"){
				
				playerState.Energy -= changeInEnergy;
			}

			if(tileObj.tileType == "space"){
				playerState.Energy -= changeInEnergy;
			}
			if(playerState.Energy > 100){playerState.Energy = 100;}
			if(playerState.Energy < 0){playerState.Energy = 0;}

			// The camera follows the player, which now sits on the waypoint; the player is then
			// put at depth -5.
			cameraScript.CameraToPosition(player.transform.position.x,player.transform.position.y,-10.0f);
			player.transform.position = new Vector3(waypoint.transform.position.x, waypoint.transform.position.y,-5.0f);

		}
	}

	private void ClearWaypoints () {
		waypoint = null;
		
	
	}
	
	/// <summary>
	/// Restores the colour of the previous selection, then saves the new selection's current colour
	/// so it can be restored the same way.
	/// </summary>
	public void AddWaypoint (GameObject obj) {
		if(waypoint != null){
			waypoint.renderer.material.color = prevColor;
		}

        prevColor = obj.renderer.material.color;
		waypoint = obj;


	}

	public void AudioToPlayer(){

		spaceBGAudio.transform.position = player.transform.position;

	}
	/// <summary>
	/// Ignored while an event is loaded. Space and star both use event type 1 and drop obj, planet
	/// uses 2 and keeps it, and other tile types do nothing. An empty title picks a random event;
	/// any other title opens that passage from the planet set.
	/// </summary>
	public void EventHandoff(string tiletype, string title = "", GameObject obj = null){


		
        if (!EventLoaded)
        {
            type = 0;
            if (tiletype == "space")
            {
                type = 1;
                obj = null;
            }
            else if (tiletype == "planet") { type = 2; }
            else if (tiletype == "star")
            {
                type = 1; obj = null;
            }
            if (type != 0 && title == string.Empty)
            {
                eventGenerator.CreateEvent(type, obj);

            }
            else if (type != 0)
            {

                eventGenerator.LoadEvent(title);


            }
			
		}
		
	}


	public void JumpOverlayToLocation(Vector3 pos, string name){

		if(overlay != null){
			Destroy(overlay);
		}
		
		// waypoint must already be set when this is called.
		float distance = Vector3.Distance(player.transform.position,waypoint.transform.position);



        OverlayUpdater overlayUpdater;
		
        int changeInEnergy = Mathf.FloorToInt((distance/mapGenerator.TileSize.x)*energyDecreaseOnMove);

        // A jump costing 100 or more is deselected, so the space key cannot execute it.
        if(changeInEnergy >= 100){
            waypoint = null;

        }

		overlay = (GameObject)Instantiate(jumpOverlay, pos, Quaternion.identity);

		overlayUpdater = overlay.GetComponent<OverlayUpdater>();

        overlayUpdater.UpdateOverlay(name, changeInEnergy, playerState.Energy);

        overlay.transform.parent = GameObject.Find("MainScene").transform;

	}
	
	public void UpdateEnergy(string amt){//from characters in form "-10.0f" or "10"
		// "-10.0f" becomes "-10.0" and subtracts 10, while "10" adds 10. The sign only picks the
		// direction; the amount comes from the absolute value.
		amt = amt.TrimEnd('f');
		if(amt.Contains("-")){
			playerState.Energy -=  Mathf.Abs(float.Parse(amt));
		}else{ playerState.Energy +=  Mathf.Abs(float.Parse(amt)); }
		// Clamped to 0 to 100, so running out here opens the out-of-energy passage.
		if(playerState.Energy > 100){ playerState.Energy = 100; }
		if(playerState.Energy < 0){ playerState.Energy = 0; }
	}

	public void UpdateHull(string amt){
		amt = amt.TrimEnd('f');
		if(amt.Contains("-")){
			playerState.Hull -=  Mathf.Abs(float.Parse(amt));
		}else{ playerState.Hull +=  Mathf.Abs(float.Parse(amt)); }
		if(playerState.Hull > 100){ playerState.Hull = 100; }
	}

	public void UpdateOxygen(string amt){
		amt = amt.TrimEnd('f');
		if(amt.Contains("-")){
			playerState.Oxygen -=  Mathf.Abs(float.Parse(amt));
		}else{ playerState.Oxygen +=  Mathf.Abs(float.Parse(amt)); }
		if(playerState.Oxygen > 100){ playerState.Oxygen = 100; }
	}

    public void MarkHabitable(string value)
    {

        // Copies the endings collected by the open event box; their count later becomes the colony
        // total in EndGame.
        eventBox = GameObject.Find("EventBox(Clone)");

        EventBoxHandler boxHandler = eventBox.GetComponent<EventBoxHandler>();
        endText.AddRange(boxHandler.endings);
        bool boolVal = bool.Parse(value);

        CurrentTile.renderer.material.mainTexture = PlanetHabitable;
        EndGameButton.SetActive(true);
    }

    public void EndGame()
    {
        endGameBool = true;
        eventGenerator.enabled = !eventGenerator.enabled;
        endBox = (GameObject)Instantiate(endGamePrefab);

        endHandler = endBox.GetComponent<EndGame>();

        // Each collected ending counts as one colony.
        int habitableNum = endText.Count;
        endHandler.Outcome(endText, totalDays, habitableNum);
    }

    public void LoadPlanet(string planet){
        RenderSettings.fog = true;
        waypoint = null;
        eventBox = GameObject.Find("EventBox(Clone)");
		Application.LoadLevelAdditive(planet);
		planetScene = GameObject.Find("Planet Scene");
        // The event box is hidden, not destroyed, so UnloadPlanet can show it again.
        if(eventBox != null)
        {
            eventBox.SetActive(false);
        }
		
		
		
		
	}
	
	private IEnumerator Clock(System.DateTime time)
	{
        // The date parts come from the game calendar and the time from the system clock:
        // 2123.12.12 followed by hour, minute and second.
        CurrentDateLabel.text = "DATE: " + DateYear + "." + DateMonth + "." + DateDay + "." + time.Hour + "." + time.Minute + "." + time.Second;
		yield return null;
	}
	
	/// <summary>
	/// Months are counted as 30 days: day 12 plus 25 gives day 37, so the month rises by 1 and the
	/// day keeps the remainder, 7.
	/// </summary>
	public void UpdateClock(float units)
	{
		int newUnits = Mathf.RoundToInt(units);
        totalDays += newUnits;
		DateDay = DateDay + newUnits;
		if(DateDay > 30)
		{
			// Whole months carry over; days stay 1 to 30.
			int newUnit = (DateDay - 1) / 30;
			DateMonth = DateMonth + newUnit;
            DateDay = DateDay - newUnit * 30;
		}

		if (DateMonth > 12)
		{
			// Months carry the same way: month 14 gives (14 - 1) / 12 = 1 extra year, leaving
			// month 2.
			int newUnit = (DateMonth - 1) / 12;
			DateYear = DateYear + newUnit;
			DateMonth = DateMonth - newUnit * 12;
		}
	}

    public void SetCurrentTile(GameObject Tile, string title)
    {
        CurrentTile = Tile;
        CurrentTileTitle = title;
    }

    public void UpdateScan(string grid, string type, bool visited)
    {
        Scan.StartCoroutine(EnumUpdateScan(grid, type, visited));
    }

    public IEnumerator EnumUpdateScan(string grid, string type, bool visited)
    {
        string scanBuff = "GRID: " + grid + System.Environment.NewLine + "TYPE: " + type + System.Environment.NewLine + "VISITED: " + visited;

        Scan.text = scanBuff;
        yield return null;
    }

    public IEnumerator SlowMove()
    {
        yield return null;
    }

    public void DeleteScan()
    {
        // StartCoroutine fails on an inactive object, so nothing is cleared while Scan is hidden.
        if (Scan.IsActive())
        {
            Scan.StartCoroutine(EnumDeleteScan());
        }
    }

    public IEnumerator EnumDeleteScan()
    {
        Scan.text = string.Empty;
        yield return null;
    }
    public void VisitPlanet()
    {
        // Reopens the planet event that PickEvent stored for the tile, taken from the planet set.
        eventGenerator.LoadEvent(CurrentTileTitle);
    }

    /// <summary>
    /// Undoes LoadPlanet: shows the hidden event box again, turns the main camera back on and
    /// destroys the planet scene root. It also copies the last shown date into DateLabel and points
    /// CurrentDateLabel back at it.
    /// </summary>
    public void UnloadPlanet()
    {
        RenderSettings.fog = false;
        RenderSettings.skybox = defaultSkybox;
        if (eventBox != null)
        {
            eventBox.SetActive(true);
        }
        mainCamera.enabled = true;
        Destroy(planetScene);
        DateLabel.text = CurrentDateLabel.text;
        CurrentDateLabel = DateLabel;
        mainScene.SetActive(true);
    }
}
