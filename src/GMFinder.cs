using UnityEngine;

/// <summary>
/// Only holds a reference to the GameManager set in the inspector.
/// </summary>
public class GMFinder : MonoBehaviour {

	public GameManager gameManager;

	// Use this for initialization
	void Awake () {

	}
}
