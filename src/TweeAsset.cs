/*
 * Copies the assigned TextAsset's text into tweeSource on Awake, so subclasses can read it.
 */
using UnityEngine;

public class TweeAsset : MonoBehaviour {
    
    public TextAsset tweeSourceAsset;

    protected string tweeSource;

    protected void Awake() {
        tweeSource = tweeSourceAsset.text;
    }
}
