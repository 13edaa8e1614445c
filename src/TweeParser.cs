using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AssemblyCSharp;

/// <summary>
/// Reads a Twee 1 story: a passage starts with ":: Title [tag tag]" and its links are
/// [[text|target]] or [[target]]. A tag Key:Value gives tags[Key] = Value, a bare tag an empty value.
/// </summary>
public class TweeParser : TweeAsset {

    public Dictionary<string, TweePassage> passages = new Dictionary<string, TweePassage>();

    // Titles of the passages tagged Event, in file order: where an event starts.
    public List<string> eventTitles = new List<string>();

    public TweeParser(TextAsset asset) {
        tweeSourceAsset = asset;
        Awake();
    }

    public void Parse() {
        string[] blocks = ("\n" + tweeSource.Replace("\r", "")).Split(new string[] { "\n::" }, System.StringSplitOptions.None);
        // The first block is what stands before the first passage.
        for (int i = 1; i < blocks.Length; i++) {
            int lineEnd = blocks[i].IndexOf('\n');
            string header = lineEnd < 0 ? blocks[i] : blocks[i].Substring(0, lineEnd);
            string text = lineEnd < 0 ? string.Empty : blocks[i].Substring(lineEnd + 1);
            Match head = Regex.Match(header, @"^\s*(.*?)\s*(?:\[(.*)\])?\s*$");

            TweePassage passage = new TweePassage();
            passage.title = head.Groups[1].Value;
            foreach (string tag in head.Groups[2].Value.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)) {
                int colon = tag.IndexOf(':');
                passage.tags[colon < 0 ? tag : tag.Substring(0, colon)] = colon < 0 ? string.Empty : tag.Substring(colon + 1);
            }
            foreach (Match link in Regex.Matches(text, @"\[\[(.*?)\]\]")) {
                string[] parts = link.Groups[1].Value.Split('|');
                passage.response.Add(parts[0]);
                passage.nav.Add(parts[parts.Length - 1]);
            }
            passage.body = Regex.Replace(text, @"\[\[.*?\]\]", string.Empty).Trim() + System.Environment.NewLine;

            passages[passage.title] = passage;
            if (passage.tags.ContainsKey("Event")) {
                eventTitles.Add(passage.title);
            }
        }
    }
}
