/*
 * Tests of single components outside the scene flow: the ad script's console messages,
 * Ball_Bullet's scale animation, RandomIsland's sprite choice, and Grid's XML reading, debug print
 * and copy. Log swaps Console.Out for a StringWriter so a test can match what a call printed. It
 * restores the previous writer in finally even if the action throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class PartsTests
{
    static string Log(Action action)
    {
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(stdout); }
        return log.ToString();
    }

    [Fact]
    public void AdsShowOnceCreatedOrRequested()
    {
        bool before = true, after = false;
        string log = Log(() =>
        {
            GoogleMobileAdsScript.CreateBanner();
            GoogleMobileAdsScript.ShowBanner();
            GoogleMobileAdsScript.HideBanner();
            // Before RequestInterstitial, ShowInterstitial returns false and logs "not ready".
            // With (?s), the dot crosses newlines, so the pattern checks that the four messages
            // appear in this order.
            before = GoogleMobileAdsScript.ShowInterstitial();
            GoogleMobileAdsScript.RequestInterstitial();
            after = GoogleMobileAdsScript.ShowInterstitial();
        });
        Assert.False(before);
        Assert.True(after);
        Assert.Matches("(?s)Banner .* shown.*Banner .* hidden.*not ready.*Interstitial .* shown", log);
    }

    [Fact]
    public void BallShrinksThenGrowsAndIsGoneAtTwoSeconds()
    {
        Engine.Reset();
        GameObject ball = new GameObject("ball");
        ball.AddComponent<Ball_Bullet>().scaleStep = 0.1f;
        // With scaleStep 0.1, the scale is below 1 at 1.4 s and larger again by 1.9 s. The object
        // still exists then, and by 2.1 s it compares equal to null.
        Engine.Run(1.4f);
        float small = ball.transform.localScale.x;
        Assert.True(small < 1f);
        Engine.Run(0.5f);
        Assert.True(ball.transform.localScale.x > small);
        Assert.False(ball == null);
        Engine.Run(0.2f);
        Assert.True(ball == null);
    }

    [Fact]
    public void IslandsShowOneOfSevenSprites()
    {
        Engine.Reset();
        // All 200 islands start with one shared sprite. After one frame their names must be
        // exactly islands_0 to islands_6, so all seven come up and nothing else does.
        Application.dataPath = AppContext.BaseDirectory.TrimEnd('/');
        Sprite shared = new Sprite();
        RandomIsland[] islands = Enumerable.Range(0, 200).Select(i =>
        {
            RandomIsland island = new GameObject("island").AddComponent<RandomIsland>();
            island.sprite = island.gameObject.AddComponent<SpriteRenderer>();
            island.sprite.sprite = shared;
            return island;
        }).ToArray();
        Engine.Frame();
        Assert.Equal(Enumerable.Range(0, 7).Select(i => "islands_" + i), islands.Select(i => i.sprite.sprite.name).Distinct().OrderBy(n => n));
    }

    static Grid NewGrid(string xml)
    {
        Grid grid = new Grid();
        // Start runs before SetValueFromXML, in the same order as in a scene.
        grid.Start();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        grid.SetValueFromXML(doc);
        return grid;
    }

    [Fact]
    public void GridReadsNodesLaterWinsOutOfRangeDroppedAndNeedsALevel()
    {
        // Two nodes at (2,3): the later type 4 replaces the 9. posx 10 and posy -1 are dropped,
        // which leaves a single nonzero cell. A root other than level leaves the grid all zero.
        Grid grid = NewGrid("<level><node posx='2' posy='3' type='9'/><node posx='2' posy='3' type='4'/><node posx='10' posy='0' type='2'/><node posx='0' posy='-1' type='2'/></level>");
        Assert.Equal(4, grid.myGrid[2, 3]);
        Assert.Equal(1, grid.myGrid.Cast<int>().Count(v => v != 0));
        Assert.All(NewGrid("<board><node posx='1' posy='1' type='1'/></board>").myGrid.Cast<int>(), v => Assert.Equal(0, v));
    }

    [Fact]
    public void GridLogsOneLineARowAndCopiesIndependently()
    {
        Grid grid = NewGrid("<level><node posx='1' posy='2' type='8'/></level>");
        string[] lines = Log(() => grid.ShowGridDebug()).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(grid.lenX + 2, lines.Length);
        // Node (1,2) shows as the third value of lines[2]. After the first line, each printed line
        // is therefore one x, running along y.
        Assert.Equal(" 0 0 8 0 0 0 0 0 0 0", lines[2]);
        int[,] copy = grid.CopyGrid(null);
        copy[1, 2] = 0;
        // A change on either side after the copy must not show in the other.
        grid.myGrid[0, 0] = 5;
        Assert.Equal(8, grid.myGrid[1, 2]);
        Assert.Equal(0, copy[0, 0]);
    }
}
