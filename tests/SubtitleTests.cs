using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

// The stand-in's state is static, as the engine's is, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SubtitleTests {
    /// <summary>
    /// This is a subclass only so the test can read srtTimes and srtTexts.
    /// </summary>
    class Subtitles : IndoorScript {
        public Array times => srtTimes;
        public Array texts => srtTexts;
    }

    [Fact]
    public void ParseSRTFillsGapsWithEmptyCaptionsAndClosesOnTheLastEnd() {
        Subtitles s = new Subtitles();
        s.ParseSRT(new TextAsset { text = "1\n00:00:01,000 --> 00:00:02,500\nFirst\n\n2\n00:00:03,000 --> 00:01:04,250\nSecond\n\n" });
        // 00:01:04,250 parses as 64.25 s. An empty caption comes before the first, fills the
        // 2.5..3 gap and follows the last end.
        Assert.Equal(new object[] { 0f, 1f, 2.5f, 3f, 64.25f }, s.times.Cast<object>());
        Assert.Equal(new object[] { "", "First", "", "Second", "" }, s.texts.Cast<object>());
    }
}
