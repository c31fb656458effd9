/*
 * Runs the game without a screen, driven by a script: it builds the start objects and plays 60
 * frames, then reads standard input one line at a time. Blank lines and lines starting with '#'
 * are skipped; every other line is echoed and handed to Run, which turns it into a Player call. A
 * command that throws only prints its message, and the loop carries on. The loop ends when
 * Player.pHasQuit is set or input runs out.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's part (scenes are not written): makes the start scene, runs frames and takes typed
/// commands, one a line, from standard input; the end of input quits.
/// </summary>
public static class Program
{
    /// <summary>
    /// The start scene: EventSystem, UICommunicator (with fff, whose aa is it) and LoadGame.
    /// </summary>
    public static void LoadStartScene()
    {
        new GameObject("EventSystem");
        GameObject communicator = new GameObject("UICommunicator", typeof(UICommunicator), typeof(fff));
        communicator.GetComponent<fff>().aa = communicator.GetComponent<UICommunicator>();
        new GameObject("LoadGame", typeof(LoadGame));
    }

    public static void Main()
    {
        LoadStartScene();
        Player.Frame(60);
        string line;
        // pHasQuit is checked before the next read, so input after a quit is left unread.
        while (!Player.pHasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                // RemoveEmptyEntries makes "frames  10" give two words. A missing argument throws
                // IndexOutOfRangeException, which is caught below.
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        // Input ran out before the run quit, so the quit is made here.
        if (!Player.pHasQuit)
        {
            Application.Quit();
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames": Player.Frame(Int(w[1])); break;
            // The key name ignores case, so "space" gives KeyCode.Space. An unknown name throws.
            case "key": Player.Key(Enum.Parse<KeyCode>(w[1], true), Int(w[2])); break;
            case "click": Player.Press(w[1]); break;
            case "hold": Player.Press(w[1], Int(w[2])); break;
            case "drag": Player.Drag(new Vector3(Int(w[1]), Int(w[2]), 0), new Vector3(Int(w[3]), Int(w[4]), 0), Int(w[5])); break;
            case "send": Player.SendMessage(w[1], w[2], w[3]); break;
            case "focus": Player.Focus(w[1] == "on"); break;
            // The words after "show" are joined again with single spaces, so a path may hold
            // spaces: "show A  B" passes "A B". With no argument, null is passed.
            case "show": Console.WriteLine(string.Join(Environment.NewLine, Player.Screen(w.Length > 1 ? string.Join(" ", w, 1, w.Length - 1) : null))); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: frames N, key K N, click PATH, hold PATH N, drag X0 Y0 X1 Y1 N, send OBJECT METHOD ARG, focus on|off, show [PATH], quit"); break;
        }
    }

    static int Int(string s)
    {
        // "-5" parses. "1.5" and "5px" throw FormatException.
        return int.Parse(s, CultureInfo.InvariantCulture);
    }
}
