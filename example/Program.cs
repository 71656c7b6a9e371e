// The host's part: builds the scene and runs the frame loop on typed commands, printing what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed once at start-up and again for any word the switch does not know.
    /// </summary>
    const string Help = "commands: tap NAME (or PANEL/NAME; NAME#2 the second of that name), drag [middle|right] X,Y X,Y ... (screen points from bottom left, 640x960, or NAMEs), tilt X,Y (the device's acceleration), wheel N (the mouse wheel), key KEY (Escape is back), wait SECONDS, click LABEL (LABEL#2 the second), type TEXT (into the open keyboard, else the OnGUI [field]; TEXT#2 the second), debug (the developer's debug windows), pause, resume, show, quit";

    // What the device's Java side recorded, printed as it comes.
    static readonly List<string>[] device = { jp.tortatra.util.Native.Calls, jp.tortatra.services.social.facebook.FacebookNative.Calls, jp.tortatra.services.social.google.GooglePlusNative.Calls };
    /// <summary>
    /// seen[i] counts the entries of device[i] already printed, so each recorded call is printed
    /// exactly once across the whole run.
    /// </summary>
    static readonly int[] seen = new int[device.Length];

    static void PrintDevice()
    {
        for (int i = 0; i < device.Length; i++)
        {
            // Resumes at seen[i]; a call longer than 200 characters is cut to its first 200
            // followed by "...".
            for (; seen[i] < device[i].Count; seen[i]++)
            {
                string call = device[i][seen[i]];
                Console.WriteLine("device: " + (call.Length > 200 ? call.Substring(0, 200) + "..." : call));
            }
        }
    }

    public static void Main()
    {
        Scene.Build();
        // shown holds the last description printed; each command's output is compared against it.
        string shown = Scene.Describe();
        Console.WriteLine(shown);
        PrintDevice();
        Console.WriteLine(Help);
        string line;
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, the command and the rest; "tap Setting/Close" gives
            // "tap" and "Setting/Close".
            string[] word = line.Trim().Split(new[] { ' ' }, 2);
            string arg = word.Length > 1 ? word[1].Trim() : "";
            string answer = null;
            try
            {
                switch (word[0])
                {
                    // A blank line skips the diff, the device print and the "ok" reply.
                    case "":
                        continue;
                    case "tap":
                        // A null answer later prints as "ok"; a false from Scene becomes the
                        // message.
                        answer = Scene.Tap(arg) ? null : "nothing named " + arg + " on screen";
                        break;
                    case "drag":
                        // Points split on spaces, so each point must be written as X,Y with no
                        // space inside.
                        answer = Scene.Drag(arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) ? null : "a point is neither X,Y nor on screen: " + arg;
                        break;
                    case "type":
                        answer = Scene.TypeText(arg) ? null : "no keyboard open and no OnGUI text field for " + arg;
                        break;
                    case "tilt":
                        answer = Scene.Tilt(arg) ? null : "tilt takes X,Y: " + arg;
                        break;
                    case "wheel":
                        Scene.Wheel(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "key":
                        // Key names match ignoring case; a name that is not a KeyCode throws, and
                        // the catch prints the message.
                        Scene.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                        break;
                    case "wait":
                        Scene.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "click":
                        answer = Scene.Click(arg) ? null : "no OnGUI button " + arg;
                        break;
                    case "pause":
                        Host.Pause();
                        break;
                    case "resume":
                        Host.Resume();
                        // Steps one frame so the resumed state shows in the diff below.
                        Host.Step();
                        break;
                    case "debug":
                        // Steps one frame after activation so the debug windows appear in the
                        // diff.
                        Scene.ShowDebuger();
                        Host.Step();
                        break;
                    case "show":
                        // Prints the whole description and makes it the new baseline; continue
                        // skips the diff so nothing prints twice.
                        Console.WriteLine(shown = Scene.Describe());
                        continue;
                    case "quit":
                        Host.Quit();
                        // Skips the diff and reply; Host.Quitted then ends the loop.
                        continue;
                    default:
                        answer = Help;
                        break;
                }
            }
            catch (Exception e)
            {
                answer = e.Message;
            }
            // After each command, lines that vanished print with "-" and new lines with "+";
            // Except compares as sets, so a repeated line or one that only moved reports nothing.
            string now = Scene.Describe();
            string[] before = shown.Split('\n');
            string[] after = now.Split('\n');
            foreach (string gone in before.Except(after))
            {
                Console.WriteLine("- " + gone);
            }
            foreach (string come in after.Except(before))
            {
                Console.WriteLine("+ " + come);
            }
            // Device calls print after the screen changes and before the reply.
            PrintDevice();
            Console.WriteLine(answer ?? "ok");
            // The new description becomes the baseline for the next command.
            shown = now;
        }
        // Also reached when input ends without a quit command.
        Host.Quit();
    }
}
