/*
 * Plays the closing sequence: a brief wipe, the elapsed days and colony count, each recorded
 * ending, a closing line, a click prompt, the credits, and a final click that quits the
 * application. Outcome starts the sequence on the Message element. Its nested steps run on this
 * component and are chained with yield return, so each one finishes before the next starts. All
 * typing uses a zero delay, so text appears one character per frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class EndGame : MonoBehaviour {
	public Text WipeText;
	public Text Message;
    public string ScreenWipe;
	
    private string Credits = "Orison of Mercury" + Environment.NewLine + "A  game by:" +
        Environment.NewLine + "" + Environment.NewLine + "@Rallaria - A rt, Design, Programming"
        + Environment.NewLine + "@ObbeRa - Design, Programming" + Environment.NewLine +
        "@PelsaVel - Music";

    List<String> outcomes = new List<String>();


	/// <summary>
	/// Flashes ScreenWipe for a quarter second with a sound, clearing Message at the same time,
	/// then leaves a half-second blank gap.
	/// </summary>
	private IEnumerator Wipe()
	{
        SoundManager SM = SoundManager.Instance;

        SM.playSound(0, 0.5f);
		WipeText.text = ScreenWipe;
		
		Message.text = string.Empty;
		
		
		
		yield return new WaitForSeconds(0.25f);

		WipeText.text = string.Empty;
		
		yield return new WaitForSeconds(0.5f);
	}

    public void Outcome(List<String> endings, int days, int colonies)
	{
		Message.StartCoroutine(PlayOutcomes(endings, days, colonies));
	}

    private IEnumerator PlayOutcomes(List<String> endings, int days, int colonies){
        int textIndex = 0;
        yield return StartCoroutine(Wipe());

        string fate = "This is all that is left of our species." + Environment.NewLine;
        string elapsed = "A fter " + days + " days the Traveler mission ended." + Environment.NewLine;
        string totalCol = "The Traveler helped to establish " + colonies + " colonies." + Environment.NewLine + "These are their fates:" + Environment.NewLine + Environment.NewLine;


        yield return StartCoroutine(AutoText.SetText(Message, elapsed, 0f));
        yield return new WaitForSeconds(2f);

        yield return StartCoroutine(AutoText.SetText(Message, totalCol, 0f));
        yield return new WaitForSeconds(3f);

        foreach (string ends in endings){
            Debug.Log("looping");

            // Clears the panel once six endings are on it. After the sixth ending textIndex is 6,
            // so the seventh starts on an empty screen.
            if(textIndex > 5){
                Message.text = string.Empty;
                textIndex = 0;
            }
            yield return StartCoroutine(AutoText.SetText(Message, ends, 0f));
            yield return new WaitForSeconds(2f);
            textIndex += 1;
            
        }

        yield return new WaitForSeconds(2f);

        yield return StartCoroutine(AutoText.SetText(Message, fate, 0f));
        

        yield return new WaitForSeconds(1f);
        
        // Not yielded, so the prompt types while WaitForKeyDown is already polling for the click.
        StartCoroutine(AutoText.SetText(Message, "//Click LEFT MOUSE BUTTON to Continue//", 0f));

        yield return StartCoroutine(WaitForKeyDown(KeyCode.Mouse0));

        yield return StartCoroutine(Wipe());
        yield return StartCoroutine(AutoText.SetText(Message, Credits, 0f));
        yield return StartCoroutine(AutoText.SetText(Message, "\r\n", 0f));
        StartCoroutine(AutoText.SetText(Message, "//Click LEFT MOUSE BUTTON to Quit//", 0f));


        
        // CloseGame waits for a new left-click. GetKeyDown only reports the frame of a press, and
        // that earlier frame has long passed while the credits typed.
        StartCoroutine(CloseGame());
    }

    private IEnumerator WaitForKeyDown(KeyCode keycode)
    {
        while (!Input.GetKeyDown(keycode))
            yield return null;
    }

    private IEnumerator CloseGame(){
        yield return StartCoroutine(WaitForKeyDown(KeyCode.Mouse0));
        Application.Quit();
    }
}
