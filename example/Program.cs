// The host's part: builds the scene and runs the frame loop on typed commands, printing what changed.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Help = "commands: tap NAME (or PANEL/NAME), key KEY (Escape is back), wait SECONDS, click LABEL, debug (the developer's debug windows), pause, resume, show, quit";

    public static void Main()
    {
        Scene.Build();
        string shown = Scene.Describe();
        Console.WriteLine(shown);
        Console.WriteLine(Help);
        string line;
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
        {
            string[] word = line.Trim().Split(new[] { ' ' }, 2);
            string arg = word.Length > 1 ? word[1].Trim() : "";
            string answer = null;
            try
            {
                switch (word[0])
                {
                    case "":
                        continue;
                    case "tap":
                        answer = Scene.Tap(arg) ? null : "nothing named " + arg + " on screen";
                        break;
                    case "key":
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
                        Host.Step();
                        break;
                    case "debug":
                        Scene.ShowDebuger();
                        Host.Step();
                        break;
                    case "show":
                        Console.WriteLine(shown = Scene.Describe());
                        continue;
                    case "quit":
                        Host.Quit();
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
            Console.WriteLine(answer ?? "ok");
            shown = now;
        }
        Host.Quit();
    }
}
