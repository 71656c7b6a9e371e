// The host's part for the NicoNico SDK alone: places the NicoNico object as a scene does, prints each event the
// SDK sends with its values, and runs the frame loop on typed commands. The device (one that supports the SDK)
// is the SDK stand-in; where only its user or the live server can act, it acts when a command asks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using jp.nicovideo.android.sdk.bindings.unity;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Printed once at start-up and again for any word the switch does not know; each bracketed
    /// note says who would act on the device for that command.
    /// </summary>
    const string Help = "commands: login, publish TITLE, portal, close (the user closes the SDK's view), start (the user starts a program in it), "
        + "comment TEXT (a viewer), stats (the live server), stop (the user ends the program), camera, camera SETTING VALUE, wait SECONDS, quit";

    public static void Main()
    {
        // Switched on before any NicoNico component exists, so the component added below starts
        // with the SDK already enabled.
        jp.nicovideo.android.sdk.NicoNico.Enabled = true;
        // Registered under the name the code loads it by, so a Resources lookup of
        // "NicoNicoFeatures" finds this instance.
        Resources.Register("NicoNicoFeatures", ScriptableObject.CreateInstance<NicoNicoFeatures>());
        // A main camera with an audio listener, as a scene normally carries.
        GameObject main = new GameObject("Main Camera");
        main.AddComponent<Camera>();
        main.AddComponent<AudioListener>();
        GameObject placed = new GameObject("NicoNico");
        placed.SetActive(false);
        NicoNico n = placed.AddComponent<NicoNico>();
        n.clientId = "example";
        n.configurationMode = NicoNico.ConfigurationMode.Debug;
        placed.SetActive(true);
        // Handlers are attached before the first Host.Step, so no event raised in that first frame
        // is lost.
        Subscribe(n);
        Host.Step();
        // The commands close, start, comment, stats and stop act through this shared wrapper on
        // behalf of the user or the live server.
        UnityWrapper device = UnityWrapper.Shared;
        Console.WriteLine("NicoNico SDK " + n.Version + (n.IsEnabled ? " enabled" : " not enabled"));
        Console.WriteLine(Help);
        string line;
        // The loop ends on quit or when input runs out, where ReadLine returns null.
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, the command and the rest; "publish My first run"
            // gives "publish" and "My first run".
            string[] word = line.Trim().Split(new[] { ' ' }, 2);
            string arg = word.Length > 1 ? word[1].Trim() : "";
            string answer = null;
            try
            {
                switch (word[0])
                {
                    // A blank line skips both the frame step and the "ok" reply.
                    case "":
                        continue;
                    case "login":
                        n.Authenticate();
                        break;
                    case "publish":
                        // The title is the argument, with a fixed description and the single tag
                        // "game"; the returned value is printed after the call's name.
                        answer = "ShowPublishView " + n.ShowPublishView(arg, "played from the example", new List<string> { "game" });
                        break;
                    case "portal":
                        answer = "ShowPortalView " + n.ShowPortalView();
                        break;
                    case "close":
                    case "start":
                        // Both commands stand for a touch inside the SDK's view, so they are
                        // refused while IsViewVisible is false.
                        if (!n.IsViewVisible)
                        {
                            answer = "no view is open";
                        }
                        else if (word[0] == "close")
                        {
                            device.HideView();
                        }
                        else
                        {
                            device.StartProgram();
                        }
                        break;
                    case "comment":
                    case "stats":
                    case "stop":
                        // A non-null Publisher means a program is on air; without one these three
                        // commands reply instead of acting.
                        if (n.Publisher == null)
                        {
                            answer = "no program on air";
                        }
                        else if (word[0] == "comment")
                        {
                            device.Comment(arg);
                        }
                        else if (word[0] == "stats")
                        {
                            device.Report();
                        }
                        else
                        {
                            device.FinishPublishing();
                        }
                        break;
                    case "camera":
                        answer = Settings(n.Camera, arg);
                        break;
                    case "wait":
                        // Parsed with the invariant culture, so "wait 0.5" works whatever the
                        // machine's locale.
                        Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                        break;
                    case "quit":
                        Host.Quit();
                        // Skips the step and the reply; Host.Quitted then ends the loop.
                        continue;
                    default:
                        answer = Help;
                        break;
                }
                // The device answers on a later frame.
                Host.Step();
            }
            catch (Exception e)
            {
                // Any throw, such as float.Parse on "wait abc" or a failing SDK call, becomes the
                // printed reply instead of ending the program.
                answer = e.Message;
            }
            Console.WriteLine(answer ?? "ok");
        }
        // Also reached when input ends without a quit command.
        Host.Quit();
    }

    static void Subscribe(NicoNico n)
    {
        // Every handler prints the event's name followed by its arguments as name=value pairs.
        n.FailedError += (domain, code, description, reason) => Print("FailedError", "domain=" + domain, "code=" + code, "description=" + description, "reason=" + reason);
        n.WillOpenView += () => Print("WillOpenView");
        n.OpenedView += () => Print("OpenedView");
        n.WillCloseView += () => Print("WillCloseView");
        n.ClosedView += () => Print("ClosedView");
        n.FinishedAuthentication += u => Print("FinishedAuthentication", "UserId=" + u.UserId, "NickName=" + u.NickName, "ThumbnailURL=" + u.ThumbnailURL, "ThumbnailSmallURL=" + u.ThumbnailSmallURL, "IsPremium=" + u.IsPremium);
        n.ReadyForPublishing += p => Print("ReadyForPublishing", Values(p.PublishProgram.Data));
        n.BeginWaitingForPublishing += () => Print("BeginWaitingForPublishing");
        n.StartedPublishing += () => Print("StartedPublishing");
        n.PausedPublishing += () => Print("PausedPublishing");
        n.StoppedPublishing += () => Print("StoppedPublishing");
        n.UpdateProgramStatistics += s => Print("UpdateProgramStatistics", Values(s.Data));
        n.UpdatePublishTimes += (elapsed, remaining) => Print("UpdatePublishTimes", "elapsed=" + elapsed, "remaining=" + remaining);
        n.ReceivedCommentInPublishing += c => Print("ReceivedCommentInPublishing", Values(c.Data));
    }

    static void Print(string name, params string[] values)
    {
        // Print("OpenedView") writes "event OpenedView"; with values it writes, for example,
        // "event UpdatePublishTimes elapsed=3 remaining=57".
        Console.WriteLine("event " + name + (values.Length > 0 ? " " : "") + string.Join(" ", values));
    }

    static string Values(Dictionary<string, object> data)
    {
        // Values that are IEnumerable<object>, such as a List<string> through covariance, print as
        // "[a,b]"; a string is only IEnumerable<char>, so it prints as itself.
        return string.Join(" ", data.Select(d => d.Key + "=" + (d.Value is IEnumerable<object> list ? "[" + string.Join(",", list) + "]" : d.Value)));
    }

    // Prints every camera setting the game can read, or sets one ("SETTING VALUE", a colour as r,g,b,a) and reads it back.
    static string Settings(NicoNicoCamera camera, string arg)
    {
        // At most two parts with empty entries removed, so "zoom  1.5" gives ["zoom", "1.5"]; one
        // word or none falls through to the listing.
        string[] set = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (set.Length == 2)
        {
            // The setting name is matched ignoring case against public instance properties.
            PropertyInfo p = typeof(NicoNicoCamera).GetProperty(set[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            // The setting is refused unless it can be both written and read, because it is read
            // back after setting.
            if (p == null || !p.CanWrite || !p.CanRead)
            {
                return "no camera setting " + set[0];
            }
            Type t = p.PropertyType;
            // A colour is four comma-separated numbers, "1,0,0,1" giving opaque red; fewer than
            // four throw on c[3], and the caller prints that message.
            float[] c = t == typeof(Color) ? set[1].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray() : null;
            // Enums parse by name ignoring case; any other type goes through Convert.ChangeType,
            // so "true" sets a bool and "30" an int.
            p.SetValue(camera, c != null ? new Color(c[0], c[1], c[2], c[3]) : t.IsEnum ? Enum.Parse(t, set[1], true) : Convert.ChangeType(set[1], t, CultureInfo.InvariantCulture));
            return p.Name + " = " + p.GetValue(camera);
        }
        // With no value given, every readable property is printed, one per line.
        return string.Join("\n", typeof(NicoNicoCamera).GetProperties().Where(p => p.CanRead).Select(p => p.Name + " = " + p.GetValue(camera)));
    }
}
