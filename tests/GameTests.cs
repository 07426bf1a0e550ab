/*
 * Xunit tests that drive the game end to end through the Play helpers. Each test builds a scene
 * with Play.Loading or Play.Game, sends input through Program.Command as a host would, and
 * advances simulated time with Engine.Frame, Engine.Run or Play.Turn. It then inspects scene
 * objects, the board array and the logic object. Play.Game's integers are (x, y, type) triples
 * that replace level 1, so 1 1 1 3 3 2 puts the player at (1,1) and a type 2 enemy at (3,3). The
 * tests share static engine state and run one at a time, as Play's assembly attribute sets.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesLoadingAndItsButtonOpensTheGame()
    {
        // Loading runs two simulated seconds at 1136x640, which is enough for scene 1 to show its
        // start button.
        Play.Loading();
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(GameObject.Find("btnStartAdventure") != null);
        Program.Command("start");
        // A single frame after the start command is expected to be enough for scene 2 to be
        // loaded.
        Engine.Frame();
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(GameObject.Find("Level") != null);
    }

    [Theory]
    [InlineData(2048, 1536, "2048x1536")]
    [InlineData(1136, 640, "1136x640")]
    public void LoadingSkinFollowsTheScreenRatio(int width, int height, string skin)
    {
        // Each screen ratio must bring up a scene object named after its own skin: 4:3 gives
        // 2048x1536 and 16:9 gives 1136x640.
        Play.Loading(width, height);
        Assert.True(GameObject.Find(skin) != null);
    }

    [Fact]
    public void HomeButtonLoadsTheLoadingScene()
    {
        Play.Game();
        Play.Turn("home");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void WheelRollsStraightForASecondEachTimeLoadingOpens()
    {
        Play.Game();
        Program.Command("home");
        Engine.Run(0.5f);
        // Half a second after home, the button is still hidden while the wheel moves along x only.
        // By 1.5 seconds the button is back.
        Assert.True(GameObject.Find("btnStartAdventure") == null);
        Vector3 wheel = GameObject.Find("scrollWheel").transform.localPosition;
        Assert.InRange(wheel.x, -2f, 4.7f);
        Assert.Equal(0f, wheel.y, 3);
        Engine.Run(1f);
        Assert.True(GameObject.Find("btnStartAdventure") != null);
    }
}

public class LevelTests
{
    [Fact]
    public void GameSceneIsBuiltFromLevelOne()
    {
        Level level = Play.Game();
        XmlDocument xml = new XmlDocument();
        xml.Load(Path.Combine(Application.dataPath, "Resources", "level1.xml"));
        XmlNodeList nodes = xml.GetElementsByTagName("node");
        // Every node of the shipped level1.xml must appear at Board[posx, posy]. The count check
        // below then rules out any extra nonzero cell.
        foreach (XmlNode node in nodes)
            Assert.Equal(int.Parse(node.Attributes["type"].Value), Play.Board[int.Parse(node.Attributes["posx"].Value), int.Parse(node.Attributes["posy"].Value)]);
        Assert.Equal(nodes.Count, Play.Board.Cast<int>().Count(v => v != 0));
        Assert.Equal(new Vector2(1, 1), Play.Cell("Player"));
        Assert.Equal(new Vector2(2, 8), Play.Cell("Enemy3_3"));
        Assert.Equal(new Vector2(8, 2), Play.Cell("Enemy2_6"));
        Assert.Equal(new Vector2(8, 8), Play.Cell("Enemy1_7"));
        Assert.Equal("1", level.txt_level.text);
    }

    [Fact]
    public void SetNextLevelGoesToLevelTwoAndBackToOne()
    {
        Play.Game();
        // With two level files, SetNextLevel cycles between them: 1 goes to 2, and 2 goes back to
        // 1.
        Play.Logic.SetNextLevel();
        Assert.Equal(2, Play.Logic.levelIndex);
        Assert.Equal("level2", Play.Logic.NameXML);
        Play.Logic.SetNextLevel();
        Assert.Equal(1, Play.Logic.levelIndex);
        Assert.Equal("level1", Play.Logic.NameXML);
    }

    [Fact]
    public void MissingLevelResourceThrowsOnItsBytes()
    {
        Application.dataPath = AppContext.BaseDirectory;
        Play.Loading();
        Play.Logic.NameXML = "no_such_level";
        Program.Command("start");
        // The missing resource is not expected to fail at the command. The exception only surfaces
        // while the following frames run.
        Assert.Throws<NullReferenceException>(() => Engine.Run(0.2f));
    }

    [Theory]
    [InlineData(1136, 640)]
    [InlineData(640, 1136)]
    public void WholeBoardIsOnScreen(int width, int height)
    {
        Application.dataPath = AppContext.BaseDirectory;
        Play.Loading(width, height);
        Program.Command("start");
        Engine.Run(0.2f);
        Level level = Play.Level;
        // locX, locY, widthGrid and heightGrid are compared with the screen size, so the board
        // must fit inside it in both landscape and portrait.
        Assert.True(level.locX >= 0 && level.locX + level.widthGrid <= width);
        Assert.True(level.locY >= 0 && level.locY + level.heightGrid <= height);
    }

    [Fact]
    public void BadTypeSkipsOnlyItsCell()
    {
        // Triples (3,2,42) and (3,5,9): the unknown type 42 gets no object, but the island at
        // (3,5) that follows it is still spawned.
        Play.Game(1, 1, 1, 3, 2, 42, 3, 5, 9, 8, 8, 2);
        Assert.Equal(new Vector2(3, 5), Play.Cell("Type9(Clone)"));
    }

    [Fact]
    public void WhirlJumpCanLandInTheLastRowAndColumn()
    {
        Level level = Play.Game(0, 0, 1, 4, 4, 8);
        // With 300 draws from the cell (4,4), both 9 coordinates must come up, so jumps reach the
        // last row and column of the 10-wide board.
        Vector2[] jumps = Enumerable.Range(0, 300).Select(i => level.GetNewRandom(new Vector2(4, 4))).ToArray();
        Assert.Contains(jumps, j => j.x == 9);
        Assert.Contains(jumps, j => j.y == 9);
    }
}

public class PlayerTests
{
    [Fact]
    public void MoveToAFreeNeighbourCountsAStepAndEveryEnemyStepsTowardThePlayer()
    {
        Level level = Play.Game(1, 1, 1, 5, 1, 2, 4, 6, 3);
        // The player steps from (1,1) to (2,1). The enemy at (5,1) moves one cell left to (4,1),
        // and the one at (4,6) moves diagonally to (3,5). The board then holds exactly these three
        // values.
        Play.Turn("2 1");
        Assert.Equal(new Vector2(2, 1), Play.Cell("Player"));
        Assert.Equal("Moved: 1", level.txt_moved.text);
        Assert.Equal(new Vector2(4, 1), Play.Cell("Enemy1_3"));
        Assert.Equal(new Vector2(3, 5), Play.Cell("Enemy2_2"));
        Assert.Equal(new[] { 1, 2, 3 }, new[] { Play.Board[2, 1], Play.Board[4, 1], Play.Board[3, 5] });
        Assert.Equal(3, Play.Board.Cast<int>().Count(v => v != 0));
    }

    [Fact]
    public void TapTwoAwayOrOnAnIslandIsRefused()
    {
        Level level = Play.Game(1, 1, 1, 2, 1, 9, 9, 9, 2);
        // (3,1) is two cells away and (2,1) is an island, so both taps are refused. No step is
        // counted and the enemy at (9,9) does not move.
        Play.Turn("3 1");
        Play.Turn("2 1");
        Assert.Equal(new Vector2(1, 1), Play.Cell("Player"));
        Assert.Equal("Moved: 0", level.txt_moved.text);
        Assert.Equal(2, Play.Board[9, 9]);
    }

    [Fact]
    public void ShotHitsTheFirstOccupiedCellAndSpawnsNoBulletPastTheEdge()
    {
        Play.Game(4, 0, 1, 4, 2, 2, 4, 3, 3, 9, 9, 4);
        // Tapping the player's own cell at (4,0) fires. Exactly one bullet must exist after one
        // frame. The enemy at (4,2) turns to Rubble, while (4,3) behind it is untouched and scores
        // nothing.
        Program.Command("4 0");
        Engine.Frame();
        Assert.Equal(1, Engine.objects.Count(o => o.name == "bullet_ball(Clone)"));
        Assert.True(Play.Until(() => Play.Board[4, 2] == (int)Grid.CellType.Rubble));
        Assert.Equal(3, Play.Board[4, 3]);
        Assert.Equal(1, Play.Logic.score);
    }

    [Fact]
    public void WhirlJumpsToAFreeCellAwayFromEnemiesAndStays()
    {
        Level level = Play.Game(1, 1, 1, 2, 2, 8, 9, 9, 2);
        // Stepping onto the whirl at (2,2) sends the player to a free cell that is not in the
        // corner near the enemy at (9,9). The whirl keeps its type 8, and the counter reads 2 for
        // one tap.
        Play.Turn("2 2");
        Vector2 cell = Play.Cell("Player");
        Assert.NotEqual(new Vector2(2, 2), cell);
        Assert.False(cell.x >= 6 && cell.y >= 6);
        Assert.Equal(1, Play.Board[(int)cell.x, (int)cell.y]);
        Assert.Equal(8, Play.Board[2, 2]);
        Assert.Equal("Moved: 2", level.txt_moved.text);
    }
}

public class EnemyTests
{
    [Fact]
    public void TwoLastEnemiesReachingOneCellBothWreckAndWinTheLevel()
    {
        Play.Game(0, 2, 1, 3, 1, 2, 3, 3, 3);
        // The player fires along row 2, where nothing stands. Both enemies, at (3,1) and (3,3),
        // then step to (2,2) and wreck there, which scores 2. A further turn loads level 2.
        Program.Command("0 2");
        Assert.True(Play.Until(() => Play.Logic.score == 2));
        Assert.Equal((int)Grid.CellType.Rubble, Play.Board[2, 2]);
        Assert.Equal(0, Play.Board[3, 3]);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Engine.Run(Program.TURN_TIME);
        Assert.Equal(2, Play.Logic.levelIndex);
    }

    [Fact]
    public void EnemyReachingThePlayerRestartsTheLevel()
    {
        Level level = Play.Game(1, 1, 1, 3, 3, 2);
        // Moving to (2,2) puts the player next to the enemy at (3,3). The enemy's arrival restarts
        // level 1 with the starting positions and a counter of 0.
        Play.Turn("2 2");
        Assert.Equal(new Vector2(1, 1), Play.Cell("Player"));
        Assert.Equal(2, Play.Board[3, 3]);
        Assert.Equal(1, Play.Logic.levelIndex);
        Assert.Equal("Moved: 0", Play.Level.txt_moved.text);
    }

    [Fact]
    public void TapsAreRefusedWhileAnEnemyIsBusy()
    {
        Play.Game(1, 1, 1, 8, 8, 2);
        Program.Command("2 1");
        AI enemy = GameObject.Find("Enemy1_2").GetComponent<AI>();
        // This waits for the enemy's GetStatusAction to return false. The next tap on (3,1) is
        // expected to be refused, which leaves the player at (2,1) with one move.
        Assert.True(Play.Until(() => !enemy.GetStatusAction()));
        Play.Turn("3 1");
        Assert.Equal(new Vector2(2, 1), Play.Cell("Player"));
        Assert.Equal("Moved: 1", Play.Level.txt_moved.text);
    }

    [Fact]
    public void ShotThatSinksTheLastEnemyScoresAndLoadsTheNextLevel()
    {
        Play.Game(4, 4, 1, 4, 6, 2);
        // The shot from (4,4) passes the empty (4,5) and sinks the only enemy at (4,6). Level 2,
        // copied from the shipped files, opens with the player at (4,0).
        Play.Turn("4 4");
        Assert.Equal(1, Play.Logic.score);
        Assert.Equal(2, Play.Logic.levelIndex);
        Assert.Equal("2", Play.Level.txt_level.text);
        Assert.Equal(new Vector2(4, 0), Play.Cell("Player"));
    }
}
