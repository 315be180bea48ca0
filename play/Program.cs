/*
 * Drives the game from standard input in place of the engine. It builds the scene with Scene.Load
 * and prints the first screen. It then splits each non-blank line on spaces, hands it to Run and
 * prints the screen again after each accepted command. Run returns false for a command it rejects,
 * after printing why, and then no screen follows. A quit line or the end of input ends the loop,
 * and PlayerPrefs are saved after that.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start, in the engine's place: loads the scene, then reads one command a line
/// (tap NAME, wait SECONDS, call OBJECT METHOD [OBJECT], quit) and prints the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        Console.WriteLine(Scene.Describe());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try
            {
                // An exception from game code is printed, but the screen below is still shown, so
                // a failed command still reveals what it changed.
                if (!Run(words)) continue;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.WriteLine(Scene.Describe());
        }
        PlayerPrefs.Save();
    }

    private static bool Run(string[] words)
    {
        float seconds;
        if (words[0] == "tap" && words.Length == 2)
        {
            if (!Scene.Tap(words[1]))
            {
                Console.WriteLine("no button " + words[1] + " on this screen");
                return false;
            }
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
        {
            // Advance rounds to whole frames of 1/60 s, so wait 0.5 runs 30 frames, and wait 0
            // still runs one.
            Engine.Advance(seconds);
        }
        else if (words[0] == "call" && (words.Length == 3 || words.Length == 4))
        {
            GameObject target = Scene.Find(words[1]);
            GameObject argument = words.Length == 4 ? Scene.Find(words[3]) : null;
            if (target == null || (words.Length == 4 && argument == null))
            {
                Console.WriteLine("no object " + (target == null ? words[1] : words[3]));
                return false;
            }
            // The argument's collider goes with the message, the way a touch by that object would.
            // The call then gets one frame before the argument's x scale and collider state are
            // printed.
            Collider touched = argument == null ? null : argument.GetComponent<Collider>();
            if (argument == null) target.SendMessage(words[2]);
            else target.SendMessage(words[2], touched);
            Engine.Advance(Engine.FrameTime);
            if (argument != null)
                Console.WriteLine(argument.name + ": scale " + argument.transform.localScale.x.ToString("0.0#", CultureInfo.InvariantCulture) + ", collider " + (touched.enabled ? "on" : "off"));
        }
        else
        {
            Console.WriteLine("unknown command: " + string.Join(" ", words));
            return false;
        }
        return true;
    }
}
