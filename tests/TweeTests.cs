/*
 * Checks that TweeParser splits Twee text into passages keyed by title, each with its bracket
 * tags, link labels and targets, and body, and that it lists the titles of passages tagged Event.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TweeTests
{
    [Fact]
    public void ParsesTagsLinksBodyAndEvents()
    {
        TweeParser parser = new TweeParser(new TextAsset(
            "story notes\n:: Start [Event UpdateHull:-10]\nHello there.\n[[Go on|Next]]\n[[Stay]]\n\n:: Next\nBye.\n"));
        parser.Parse();

        AssemblyCSharp.TweePassage start = parser.passages["Start"];
        Assert.Equal("", start.tags["Event"]);
        Assert.Equal("-10", start.tags["UpdateHull"]);
        Assert.Equal(new[] { "Go on", "Stay" }, start.response);
        Assert.Equal(new[] { "Next", "Stay" }, start.nav);
        // Link lines are left out of the body, and each kept line ends with the platform newline.
        Assert.Equal("Hello there." + System.Environment.NewLine, start.body);
        Assert.Empty(parser.passages["Next"].tags);
        Assert.Equal(new[] { "Start" }, parser.eventTitles);
    }
}
