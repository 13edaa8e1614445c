/*
 * Creates event dialog boxes from EventPrefab. CreateEvent lets the new box pick a random event
 * for a tile type, while LoadEvent shows a named passage from the planet event set.
 */
using UnityEngine;

public class EventGenerator : MonoBehaviour {
	
	public static EventGenerator instance { get; private set; }
	public GameObject EventPrefab;

	public int type;//space=1/event,2=planets,3=starevent
    
	private GameObject eventBox;
	private EventBoxHandler eventHandler;
    
   
	void Awake () {
		// The last instance to wake becomes the static instance.
		instance=this;

	}

	public void CreateEvent(int eventType, GameObject obj = null){
		
		eventBox = (GameObject)Instantiate(EventPrefab);

		eventHandler = eventBox.GetComponent<EventBoxHandler>();
        eventHandler.PickEvent(eventType, obj);
	}

    public void LoadEvent(string title){
        eventBox = (GameObject)Instantiate(EventPrefab);
        eventHandler = eventBox.GetComponent<EventBoxHandler>();
        eventHandler.ShowPassage(title, true);
    }
}
