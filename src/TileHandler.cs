/*
 * When a Player-tagged collider enters this tile, logs a message and asks the EventGenerator
 * instance to create event 1.
 */
using UnityEngine;

public class TileHandler : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            Debug.Log("We've Hit a Tile Captain!");
            EventGenerator.instance.CreateEvent(1, null);
        }

    }
}
