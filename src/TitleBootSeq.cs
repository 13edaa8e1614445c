/*
 * Plays the title boot sequence and then loads scene 1; pressing Escape loads scene 1 at any
 * point. Start launches one coroutine that types BootSeq1 character by character, shows each
 * BootSeq2 text for half a second, and flashes BootSeq3 between stages while switching the
 * background sprite. It then types BootSeq4 and BootSeq5, waiting for a left click after each one,
 * and ends on the title sprite for 3 seconds. Every visible step plays the typing clip through
 * this object's AudioSource.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class TitleBootSeq : MonoBehaviour {

    public TextAsset BootSeq1;
    public TextAsset[] BootSeq2;
    public TextAsset BootSeq3;
    public TextAsset BootSeq4;
    public TextAsset BootSeq5;

    public Text TextBox;
    public AudioClip typing;
    public Image BootImage;
    public Sprite bgSprite;
    public Sprite titleSprite;
    public Sprite osSprite;

	void Start () {
        // A time of 0 gives a per-character delay of 0.
        TypeBootText(TextBox, BootSeq1.text, 0);
  		
	}
	
	void Update () {
        
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }
	}

    void TypeBootText(Text textElement, string text, float time)
    {
        float characterDelay = time / text.Length;
        textElement.text = string.Empty;
        // The coroutine runs on the Text component, so any typing already running on that Text is
        // stopped first.
        textElement.StopAllCoroutines();
        textElement.StartCoroutine(SetBootText(textElement, text, characterDelay));
    }

    IEnumerator SetBootText(Text textElement, string text, float characterDelay)
    {
        yield return new WaitForSeconds(1);
        textElement.text = ".";
        yield return new WaitForSeconds(1);
        textElement.text = string.Empty;
        // WaitForSeconds(0) lets about one character appear per frame.
        for (int i = 0; i < text.Length; i++)
        {
            textElement.text += text[i];
            audio.PlayOneShot(typing, .50f);
            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(1);
        // Each BootSeq2 asset replaces the previous text, not appends to it.
        for (int i = 0; i < BootSeq2.Length; i++)
        {
            audio.PlayOneShot(typing, .50f);
            textElement.text = BootSeq2[i].text;
            yield return new WaitForSeconds(.5f);
        }
        audio.PlayOneShot(typing, .50f);
        textElement.text = BootSeq3.text;
        yield return new WaitForSeconds(.25f);
        textElement.text = string.Empty;
        audio.PlayOneShot(typing, .50f);
        BootImage.sprite = osSprite;
        yield return new WaitForSeconds(2f);
        audio.PlayOneShot(typing, .50f);
        BootImage.sprite = bgSprite;
        textElement.text = BootSeq3.text;
        yield return new WaitForSeconds(.25f);
        audio.PlayOneShot(typing, .50f);
        textElement.text = string.Empty;

        for (int i = 0; i < BootSeq4.text.Length; i++)
        {
            audio.PlayOneShot(typing, .50f);
            textElement.text += BootSeq4.text[i];
            
            
            yield return new WaitForSeconds(0);
        }
        // The coroutine pauses here until the left mouse button is pressed.
        yield return StartCoroutine(WaitForKeyDown(KeyCode.Mouse0));
        audio.PlayOneShot(typing, .50f);
        textElement.text = BootSeq3.text;
        yield return new WaitForSeconds(.25f);
        textElement.text = string.Empty;

        for(int i = 0; i < BootSeq5.text.Length; i++)
        {
            audio.PlayOneShot(typing, .50f);
            textElement.text += BootSeq5.text[i];
            yield return new WaitForSeconds(0);
        }
        yield return StartCoroutine(WaitForKeyDown(KeyCode.Mouse0));
        audio.PlayOneShot(typing, .50f);
        textElement.text = BootSeq3.text;
        yield return new WaitForSeconds(.2f);
        textElement.text = string.Empty;
        yield return new WaitForSeconds(.25f);
        
        BootImage.sprite = titleSprite; 
        yield return new WaitForSeconds(3f);

        // Reaching the end loads the same scene as the Escape skip.
        Application.LoadLevel(1);

    }

    IEnumerator WaitForKeyDown(KeyCode keycode)
    {
        // GetKeyDown is true only on the frame of the press, so this checks once per frame until
        // that frame comes.
        while (!Input.GetKeyDown(keycode))
            yield return null;
    }


}
