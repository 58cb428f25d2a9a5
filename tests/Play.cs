/*
 * Runs the game's start-up and command lines with the console captured, failing any call whose
 * output mentions Error, and reads a named object's text, visibility or button state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's Start scene and types commands into it, as a player would.</summary>
static class Play
{
    public static string New(bool freshSave = true)
    {
        // Passing false keeps whatever state the test has already seeded.
        if (freshSave) PlayerPrefs.DeleteAll();
        return Do(Program.Start);
    }

    public static string Do(params string[] lines) => Do(() => Array.ForEach(lines, Program.Do));

    static string Do(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        // Any captured output containing Error fails the calling test.
        Assert.DoesNotContain("Error", output.ToString());
        return output.ToString();
    }

    public static string Text(string name) => Engine.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Returns false instead of failing when no GameObject has that name.
    /// </summary>
    public static bool Shown(string name) => Engine.Find(name) is GameObject go && go.activeInHierarchy;
    public static bool Clickable(string name) => Engine.Find(name).GetComponent<Button>().interactable;
}
