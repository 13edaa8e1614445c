/*
 * Types a string into a UI Text one character per step, each step waiting the given time divided
 * by the string length, so the whole string takes about that many seconds. The public entry points
 * clear the element, stop coroutines hosted on it and start a typing coroutine on that same
 * element, so a new call cuts off any typing still running there. The button variants disable
 * buttons while typing, and the single-button one restores the given interactable state when it is
 * done.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoText : MonoBehaviour
{
    public static bool TypeDone = false;
	
    public static void TypeText(Text textElement, string text, Button[] buttons, float time){
        TypeDone = false;
        // Spreads the time evenly: 2 seconds over a 40-character string gives 0.05 seconds per
        // character. With time 0 the delay is 0, and characters still land one frame apart.
        float characterDelay = time/ text.Length;
        textElement.text = string.Empty;
        textElement.StopAllCoroutines();
        textElement.StartCoroutine(SetText(textElement,text,buttons,characterDelay));
    }

    public static void TypeText(Text textElement, string text, float time){
        TypeDone = false;
        float characterDelay = time/ text.Length;
        textElement.text = string.Empty;
        textElement.StopAllCoroutines();
        textElement.StartCoroutine(SetText(textElement,text,characterDelay));
    }

    /// <summary>
    /// Like TypeText, this stops earlier coroutines on the element, so a passage shown while the
    /// last one's choices are still typing (ShowMenu) does not interleave the two labels.
    /// </summary>
    public static void TypeButton(Text textElement, string text, Button button, bool interact, float time){
        TypeDone = false;
        float characterDelay = time/ text.Length;
        textElement.text = string.Empty;
        textElement.StopAllCoroutines();
        textElement.StartCoroutine(SetTextButtons(textElement,text,button,interact,characterDelay));
    }

    /// <summary>
    /// When the array is not null it needs at least four buttons. It turns all four off and leaves
    /// them off, so turning them back on is left to TypeButton.
    /// </summary>
    public static IEnumerator SetText(Text textElement, string text, Button[] buttons, float characterDelay){

        SoundManager SM = SoundManager.Instance;

        if(buttons != null){
            buttons[0].interactable = false;
            buttons[1].interactable = false;
            buttons[2].interactable = false;
            buttons[3].interactable = false;
            
        }

        for (int i = 0; i < text.Length; i ++){
            textElement.text += text[i];

            SM.playSound(0,0.5f);
            yield return new WaitForSeconds(characterDelay);
        }
    }

    public static IEnumerator SetText(Text textElement, string text,  float characterDelay){

        SoundManager SM = SoundManager.Instance;

        
        for (int i = 0; i < text.Length; i ++){
            textElement.text += text[i];

            SM.playSound(0,0.5f);
            yield return new WaitForSeconds(characterDelay);
        }

        
    }
    
    private static IEnumerator SetTextButtons(Text textElement, string text, Button button, bool interact, float characterDelay){

        button.interactable = false;

        for (int i = 0; i < text.Length; i ++){
            textElement.text += text[i];

            yield return new WaitForSeconds(characterDelay);
        }

        button.interactable = interact;
        
    }
}
