using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saves, from the scenes and prefabs that the start hands to the engine stand-in,
/// and runs frames of 1/50 s as the start does.
/// </summary>
public abstract class Play
{
    /// <summary>
    /// Console output is captured per test: SeaTests counts the aide's lines and SpiritTests looks
    /// for the miss message.
    /// </summary>
    protected readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// Statics outlive a test in one process, so each is reset here; UpgradeTests, for one, lowers
    /// m_ship.speed to 99.
    /// </summary>
    protected Play()
    {
        SceneManager.scenes = Scenes.scenes;
        Resources.prefabs = Scenes.prefabs;
        PlayerPrefs.DeleteAll();
        command.ifsay = true;
        m_ship.speed = 100;
        Advertisement.result = ShowResult.Finished;
        Console.SetOut(printed);
    }

    protected const string gold = "UI/game/gold/gold_num";

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Wait(0.04f);  // the scripts start, then what they made
    }

    protected static void Wait(float seconds)
    {
        // Rounding keeps float division from dropping a frame, as when 0.04 / 0.02 falls just
        // short of 2; Wait(20.1f) runs 1005 frames.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            PlayerLoop.Frame(0.02f);
    }

    protected static Transform At(string path)
    {
        // The first segment is a root found by name and must exist; the rest goes to
        // Transform.Find, which gives null for a missing child, so Assert.Null can test it.
        string[] p = path.Split('/', 2);
        Transform t = GameObject.Find(p[0]).transform;
        return p.Length > 1 ? t.Find(p[1]) : t;
    }

    protected static string Text(string path) => At(path).GetComponent<Text>().text;

    protected static string Sprite(string path) => At(path).GetComponent<Image>().sprite.name;

    protected static Ui ui => GameObject.Find("UI").GetComponent<Ui>();

    protected static MainMenu menu => GameObject.Find("UI").GetComponent<MainMenu>();

    /// <summary>The mouse goes down on one spirit, onto another thing and up there.</summary>
    protected static void Drag(string from, string to)
    {
        // The pointer goes over the target first, so the drop lands there.
        Input.mousePosition = Camera.main.WorldToScreenPoint(At(to).position);
        At(from).gameObject.SendMessage("OnMouseDrag");
        At(from).gameObject.SendMessage("OnMouseUp");
        Wait(0.02f);
    }
}
