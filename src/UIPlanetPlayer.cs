/*
 * Moves the date display into this scene's UI and types the right-hand panel text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlanetPlayer : MonoBehaviour {

    public Text RightText;
    public Text MiddleText;
    public Text DateText;
    public string RightTextString;
    public GameManager GM;
    

	// Use this for initialization
	void Awake () {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        // The current date text is copied before the label is reassigned; after that, the
        // GameManager's date updates go to DateText.
        DateText.text = GM.CurrentDateLabel.text;
        GM.CurrentDateLabel = DateText;
        // A time of 0 is passed for the whole text.
        AutoText.TypeText(RightText, RightTextString, 0);
	}
}
