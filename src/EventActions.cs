/*
 * Declares energy, hull, oxygen and cargo methods on a component; each body is empty, so calling
 * them has no effect.
 */
using UnityEngine;

public class EventActions : MonoBehaviour {

	public EventActions () {
	
	}

    public void UpdateEnergy(){

    }

    public void UpdateHull(){

    }

    public void UpdateOxygen(){

    }

    public void AddCargo(){

    }

    public void RemoveCargo(){

    }
}
