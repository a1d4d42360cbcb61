/*
 * Builds a fresh game process for each xUnit test and gives tests helpers to build the scene, tap
 * objects by name and read printed output. The constructor resets the engine and the static
 * purchase fields and sends the console into a buffer. Dispose restores the console and deletes
 * the save folder. Parallel runs are disabled because this state is shared across the whole
 * process.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: an empty save, the shipped data, the scene of example/,
/// and all that the game and the stand-ins print.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string Bundle = "com.example.trashroom.";
    static readonly string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
    /// <summary>
    /// Each test instance gets its own temporary directory, which serves as the save location and
    /// is deleted recursively in Dispose.
    /// </summary>
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Engine.Reset();
        Engine.throwErrors = true;
        Application.persistentDataPath = data;
        Resources.path = shipped;
        // 前のテストのストアは引き継がない
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(Purchaser).GetField("isTap", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }

    protected static void Start()
    {
        GameScene.Build();
        Engine.Step();
    }

    protected string Out
    {
        get { return output.ToString(); }
    }

    protected int Count(string text)
    {
        // Splitting yields one more piece than there are occurrences, so "a X b X" split on "X"
        // gives three pieces and a count of 2.
        return Out.Split(text).Length - 1;
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static void Tap(string name)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
        Program.Click(point.x, point.y);
    }

    protected void Language(string language, string rows = "")
    {
        string dir = Path.Combine(data, "Resources");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "currentLanguage.txt"), language);
        // Copies the shipped table with extra rows appended and points Resources at the copy, so
        // it must run before Start for the scene to read it.
        File.WriteAllText(Path.Combine(dir, "localize.csv"), File.ReadAllText(Path.Combine(shipped, "localize.csv")) + rows);
        Resources.path = dir;
    }
}
