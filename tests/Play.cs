using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the start program's scenes, as a player would reach the board.
/// </summary>
static class Play
{
    static readonly string shipped = AppContext.BaseDirectory.TrimEnd('/');

    public static Level Level { get { return GameObject.Find("Level").GetComponent<Level>(); } }
    public static int[,] Board { get { return Level.grid.myGrid; } }
    public static GameLogicSytem Logic { get { return GameObject.FindGameObjectWithTag("SystemManagement").GetComponent<GameLogicSytem>(); } }

    /// <summary>
    /// Runs scene 0 until the loading screen has shown its start button.
    /// </summary>
    public static void Loading(int width = 1136, int height = 640)
    {
        Program.Setup(width, height);
        Engine.Start();
        Engine.Run(2f);
    }

    /// <summary>
    /// Opens the game scene. Given (x, y, type) triples, level 1 is that board instead of the
    /// shipped one.
    /// </summary>
    public static Level Game(params int[] nodes)
    {
        Application.dataPath = shipped;
        if (nodes.Length > 0)
        {
            string dir = Path.Combine(Path.GetTempPath(), "sea-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(Path.Combine(dir, "Resources"));
            string xml = "<level idLevel=\"1\" idStage=\"1\" maxMove=\"30\" nameStage=\"Test\">";
            for (int i = 0; i < nodes.Length; i += 3)
                xml += "<node posx=\"" + nodes[i] + "\" posy=\"" + nodes[i + 1] + "\" type=\"" + nodes[i + 2] + "\" />";
            File.WriteAllText(Path.Combine(dir, "Resources", "level1.xml"), xml + "</level>");
            File.Copy(Path.Combine(shipped, "Resources", "level2.xml"), Path.Combine(dir, "Resources", "level2.xml"), true);
            Application.dataPath = dir;
        }
        Loading();
        Program.Command("start");
        Engine.Run(0.2f);
        return Level;
    }

    public static void Turn(string line)
    {
        Program.Command(line);
        Engine.Run(Program.TURN_TIME);
    }

    public static Vector2 Cell(string name)
    {
        return GameObject.Find(name).GetComponent<Cell>().cellIndex;
    }

    /// <summary>
    /// Runs frames until the condition holds, for at most ten simulated seconds.
    /// </summary>
    public static bool Until(Func<bool> condition)
    {
        for (int n = 0; n < 300 && !condition(); n++)
            Engine.Frame();
        return condition();
    }
}
