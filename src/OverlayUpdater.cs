/*
 * Writes the grid name and energy usage to two overlay labels, and replaces the usage text with
 * TOO FAR when usage reaches the current limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayUpdater : MonoBehaviour {

    public Text GridText;
    public Text UsageText;

    public void UpdateOverlay(string grid, int usage, float current) {
        string gridString = "GRID: " + grid;
        string usageString = "ENERGY USAGE: " + usage +" %";
        // For example, usage 120 with current 100 shows TOO FAR. Usage 80 shows "ENERGY USAGE: 80
        // %".
        if (usage >= current)
        {
            usageString = "TOO FAR" ;
        }
        GridText.text = gridString;
        UsageText.text = usageString;
    }
}
