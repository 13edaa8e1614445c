/*
 * Runs one event dialog built from Twee passages. PickEvent chooses a parser for the tile type and
 * a random event not yet used as a one-off, ShowPassage types the passage body and up to four
 * choices, and Nav follows the chosen choice to the next passage. The tags of each shown passage
 * run as commands, most of them forwarded by SendMessage to the GameManager object, whose methods
 * share the tag names. Awake marks an event as loaded on GameManager, and CloseEvent clears that
 * mark and destroys the box; GameManager checks the mark before opening another event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

[Serializable]
public class EventBoxHandler : MonoBehaviour {
	
	// Process a Twee file
	
	// An event system

	public Text Description;
	
	public Text[] Options = new Text[4];

    public Text Label;
	
	public bool TheEnd;
	
	public Button[] OptionButton = new Button[4];

    //Lists
    public List<String> endings = new List<String>();
	
	
	private GameObject GM;
    private GameManager GMM;
	private GameObject ES;
	private EventDatabase ED;
	private TweeParser TP;

    private static Dictionary<string, int> variables;

    /// <summary>
    /// Static, so all boxes share one random sequence.
    /// </summary>
    private static System.Random rnd = new System.Random();
	
	private string title;
	
	
	
	public Image Visual;

    public Button CloseButton;

    private bool contained = false;
    private string FirstTitle;
	
	/// <summary>
	/// GameManager and EventSystem objects with these names must exist when the box is created.
	/// Setting EventLoaded here stops GameManager from opening another event while this one is up.
	/// </summary>
	void Awake () {

        
        
        GM = GameObject.Find("GameManager");
        GMM = GM.GetComponent<GameManager>();

        // Connects to the event database
        ES = GameObject.Find("EventSystem");
        ED = ES.GetComponent<EventDatabase>();

        GMM.EventLoaded = true;
		
		

	}
	//PASSAGE NAVIGATION

	public void Nav (int opt)
	{
        if (!TheEnd)
        {
            // Choice opt follows nav[opt] of the current passage, which matches response[opt]
            // typed onto button opt. Values outside 0 to 3 only log a message.
            switch (opt)
            {
                case 0:
                    ShowPassage(TP.passages[title].nav[0], false);
                    break;

                case 1:
                    ShowPassage(TP.passages[title].nav[1], false);
                    break;

                case 2:
                    ShowPassage(TP.passages[title].nav[2], false);
                    break;

                case 3:
                    ShowPassage(TP.passages[title].nav[3], false);
                    break;

                default:
                    Debug.Log("No Navigation case selected!");
                    break;
            }
        }else{

            CloseEvent();
        }
	}
	
	/// <summary>
	/// TP must already be set by PickEvent unless isRepeat is true, in which case passages come
	/// from the planet set.
	/// </summary>
	public void ShowPassage (string passageTitle, bool isRepeat)
	{
        TheEnd = false;
		title = passageTitle;


        if (isRepeat)
        {
            TP = ED.PlanetTile;
        }
		if (TP.passages.ContainsKey (title)) {
			
			Description.text = string.Empty;
			// Called first so all four buttons go inactive before each TypeButton below re-enables
			// only the ones it fills.
			AutoText.TypeText(Description, TP.passages[title].body,OptionButton, 0f);
			
            if (TP.passages[title].nav.Count > 0)
            {
                for (int i = 0; i < Options.Length; i++)
                {
                    if (i < TP.passages[title].response.Count)
                    {
                        
                        // A response containing End becomes a Close button and marks the passage
                        // final. Pressing any button after that closes the box instead of
                        // navigating.
                        bool contains = TP.passages[title].response[i].Contains("End");
                        if (!contains)
                        {

                            AutoText.TypeButton(Options[i], TP.passages[title].response[i], OptionButton[i],true, 0f);

                        }else{

                            TheEnd = true;

                            AutoText.TypeButton(Options[i], "Close", OptionButton[i],true, 0f);

                        }

                    }
                    else
                    {
                        
                        AutoText.TypeButton(Options[i], string.Empty, OptionButton[i],false, 0f);
                    }
                }
            }else{

                

                // A passage with no links offers only a Close button, in the first slot.
                TheEnd = true;

                

                AutoText.TypeButton(Options[0], "Close", OptionButton[0],true, 0f);
                AutoText.TypeButton(Options[1], string.Empty, OptionButton[1],false, 0f);
                AutoText.TypeButton(Options[2], string.Empty, OptionButton[2],false, 0f);
                AutoText.TypeButton(Options[3], string.Empty, OptionButton[3],false, 0f);



            }

			// Tags run after the text has started typing, so a ShowMenu tag restarts the typing on
			// the same elements.
			RunCommands(passageTitle);



		} else {
			Debug.Log("Non-existent passage '" + title + "' requested");
		}
	}

    
    private void RunCommands(string title)
	{
		// for each tag of the given passage execute command based on tag.
		foreach (KeyValuePair<string,string> T in TP.passages[title].tags) {//each type of tag in the passage
			switch (T.Key) { 
            
			case "OneOff": GMM.OneOffEvents.Add(title);
				break;
            case "LoadPlanet": StartCoroutine(LoadPlanet(T.Key,T.Value));
				break;
			// Sent to this object, so it reaches the private UpdateImage below.
			case "UpdateImage": gameObject.SendMessage (T.Key, T.Value); 
				break;
            case "UpdateEnergy": GM.SendMessage(T.Key, T.Value);
				break;
			case "UpdateHull": GM.SendMessage (T.Key, T.Value); 
				break;
			case "UpdateOxygen": GM.SendMessage (T.Key, T.Value); 
				break;
            // Collects the body of every linked passage whose title contains End as an ending, and
            // forwards the tag only if one was found. contained lives on the instance and is not
            // reset, so after one match any later MarkHabitable tag in this box forwards too.
            case "MarkHabitable": foreach(string nav in TP.passages[title].nav){
                        if(nav.Contains("End")){
                            Debug.Log("Contains end");
                            endings.Add(TP.passages[nav].body);
                            contained = true;
                           
                        }
                    }if(contained){
                        GM.SendMessage(T.Key, T.Value);
                    }
                
                break;
			case "Persist": GM.SendMessage (T.Key, T.Value); 
				break;
            case "ShowMenu": ShowMenu();
				break;
            // Ignores the tag value and advances the date by 200 days.
            case "UpdateTime": GMM.UpdateClock(200);
				break;
            case "EndGame": EndGame();
				break;
			default:
				break;


			}
			//can have multiple tags per passage so must account for each and every one here.
		}
	}

    private void UpdateImage(string imageName)
    {
        Debug.Log("Updating image!");
        // Loads the sprite from an EventImages folder under Resources, named by the tag value. A
        // missing file leaves Visual with a null sprite.
        string fileName = ("EventImages/" + imageName);

        Visual.sprite = Resources.Load<Sprite>(fileName); 
    }
	
	

	private void ShowMenu()
	{
        ShowPassage (FirstTitle, false);
    }
	
	public void PickEvent (int tileType, GameObject obj = null)
	{
	
		switch(tileType){
		// Only space and default alerts disable CloseButton, so those events must be finished
		// through their choices.
		case 1: TP = ED.SpaceTile; CloseButton.interactable = false; Label.text = "Alert"; break; 
		case 2: TP = ED.PlanetTile; CloseButton.interactable = true; Label.text = "Planet"; break; 
		case 3: TP = ED.StarTile; CloseButton.interactable = true; Label.text = "Scan"; break; 
		default: TP = ED.SpaceTile; CloseButton.interactable = false; Label.text = "Alert"; break;
		}

        // With every title already used as a one-off there is no event to show, so the box closes.
        if (TP.eventTitles.TrueForAll(GMM.OneOffEvents.Contains)) { CloseEvent(); return; }
        int curTile = rnd.Next(TP.eventTitles.Count);
        // Draws again until it gets an event not already used as a one-off.
        while (GMM.OneOffEvents.Contains(TP.eventTitles[curTile]))
        {
            
            curTile = rnd.Next(TP.eventTitles.Count);
        }

        if (tileType == 2 && obj != null)
        {
            // Planet events are stored on the current tile and in CurrentTileTitle, so VisitPlanet
            // can reopen the same event later.
            GMM.CurrentTile.GetComponent<WaypointSelect>().eventTitle = TP.passages[TP.eventTitles[curTile]].title;
            GMM.CurrentTileTitle = TP.passages[TP.eventTitles[curTile]].title;
            GMM.VisitPlanetButton.SetActive(true);
        }

        // Remembered so a ShowMenu tag can return to this first passage.
        FirstTitle = TP.eventTitles[curTile];
        ShowPassage (TP.eventTitles[curTile], false);
		
		
	}
	
	public void CloseEvent()
	{
        GMM.EventLoaded = false;
		Destroy(this.gameObject);
		
	}

    /// <summary>
    /// Waits three seconds, then calls GameManager.LoadPlanet with the tag value as the scene name.
    /// </summary>
    public IEnumerator LoadPlanet(string key, string value)
    {
        yield return new WaitForSeconds(3.0f);
        GM.SendMessage(key, value);

    }

    public IEnumerator EndWait()
    {
        yield return new WaitForSeconds(2.0f);
    }

    public void EndGame()
    {
        GMM.endGameBool = true;

        StartCoroutine(EndWait());
        
        GMM.EndGame();
        CloseEvent();
    }
}
