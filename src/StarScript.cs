/*
 * Marks out a star's surroundings: each tile that touches the star's trigger is shown in yellow
 * once, and non-star tiles become either planets or atmosphere.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StarScript : MonoBehaviour {

    private List<Collider> surroundingTiles;
    private WaypointSelect waypointSelect;
    private GameManager GM;
	// Use this for initialization
	void Awake () {
	    surroundingTiles = new List	<Collider>();
        GM= GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
    void Start()
    {
        // Unity sends trigger callbacks only when one of the two colliders has a Rigidbody, so one
        // is added here with gravity turned off.
        gameObject.AddComponent<Rigidbody>();
        rigidbody.useGravity = false;
        rigidbody.position += new Vector3(1, 1, 1);
        rigidbody.position -= new Vector3(1, 1, 1);
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(.1f);
    }
	void Update () {
        
        
	}

    void OnTriggerStay(Collider other)
    {
        // The list makes sure each collider is handled only once, even though this runs on every
        // physics step while the two overlap.
        if ((!surroundingTiles.Contains(other) && other.name != "player"))
        {
            waypointSelect = other.gameObject.GetComponent<WaypointSelect>();
            // This assumes the other collider has a MeshRenderer and a WaypointSelect.
            other.GetComponent<MeshRenderer>().enabled = true;
            other.gameObject.renderer.material.color = Color.yellow;
            surroundingTiles.Add(other);
            if (waypointSelect.tileType != "star")
            {
                // There is a 10 percent chance of a planet that uses the GameManager's Planet
                // texture; otherwise the tile becomes atmo.
                if (Random.value >= 0.9)
                {
                    other.gameObject.renderer.material.mainTexture = GM.Planet;
                    waypointSelect.tileType = "planet";
                }
                else
                {
                    waypointSelect.tileType = "atmo";
                }
            }
            
        }
    }

}
