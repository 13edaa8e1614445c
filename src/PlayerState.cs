/*
 * Holds the player's oxygen, energy and hull values. Each starts at 100 in Start, so any read
 * before Start returns 0. The setters store any value without limits.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour {
    private float playerOxygen;
    private float playerEnergy;
    private float playerHull;

	// Use this for initialization
	void Start () {
        playerOxygen = 100;
        playerEnergy = 100;
        playerHull = 100;
        
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public float Oxygen
    {
        get { return playerOxygen; }
        set { playerOxygen = value; }
    }
    public float Energy
    {
        get { return playerEnergy; }
        set { playerEnergy = value; }
    }
    public float Hull
    {
        get { return playerHull; }
        set { playerHull = value; }
    }
}
