using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the player's own scenes, commands and frames.</summary>
static class Game
{
    public static string DataFile => Path.Combine(Application.persistentDataPath, "data.json");

    /// <summary>The level that data.json holds.</summary>
    public static int SavedLevel => JsonUtility.FromJson<GameProgress>(File.ReadAllText(DataFile)).level;

    /// <summary>Starts the player on a fresh data folder (holding savedLevel, if given); returns what it prints from then on.</summary>
    public static StringWriter Start(int? savedLevel = null)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        if (savedLevel != null)
            File.WriteAllText(DataFile, $"{{\"level\":{savedLevel}}}");
        var output = new StringWriter();
        Console.SetOut(output);
        Player.Begin();
        return output;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(Player.Do(command));
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    /// <summary>From the menu into the level, the intro skipped, the first cards in the tray and the slots shown.</summary>
    public static void EnterLevel(bool english = false)
    {
        Run(english ? "click english" : "wait 0", "click level1", "wait 1", "click enter", "key space", "wait 3.5", "click background");
    }

    /// <summary>The level scene loaded straight from a fresh start, in the given language; its Level1 after the first frame.</summary>
    public static Level1 Level(bool chinese)
    {
        Start();
        menu.isChinese = chinese;
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Run("wait 0");
        return Get<Level1>("game");
    }

    /// <summary>Sends back the cards in the slots, puts the three cards in, and shows the answer's line whole.</summary>
    public static string Say(string left, string middle, string right)
    {
        foreach (int id in card.slot_inserted.Where(id => id != -1).ToList())
            Run("click " + Initialized_Game.card_list[id].gameObject.name, "wait 1");
        Run("click " + left, "wait 1", "click " + middle, "wait 1", "click " + right, "wait 0.2", "key space", "wait 2.5");
        return Get<UnityEngine.UI.Text>("dialog").text;
    }
}
