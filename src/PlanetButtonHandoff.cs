/*
 * Forwards a UI button's Leave to the PlanetPlayer on the PlanetScene object.
 */
using UnityEngine;
using UnityEngine.UI; 

public class PlanetButtonHandoff : MonoBehaviour {

    PlanetPlayer PP;


	// Use this for initialization
	void Start () {
        PP = GameObject.Find("PlanetScene").GetComponent<PlanetPlayer>();
	}

    public void Leave()
    {
        PP.Leave();
    }
}
