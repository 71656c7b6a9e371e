/*
 * The table loads on the first lookup and is kept from then on. Format looks a key up and fills
 * {0}-style placeholders through string.Format.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

// Texts by key from Strings.txt beside the game assembly: "key=text" lines, "#" comments,
// "\n" for a line break. A missing key gives the key itself.
public static class Localize
{
    private static Dictionary<string, string> texts;

    public static string Format(Strings key, params object[] args)
    {
        return Localize.Format(key.ToString(), args);
    }

    public static string Format(string key, params object[] args)
    {
        string text;
        // A null key returns null. An unknown key comes back unchanged, and its args are ignored.
        if (key == null || !Localize.Texts.TryGetValue(key, out text))
        {
            return key;
        }
        // Without args the text is returned as is, so braces in it need no escaping.
        return args != null && args.Length > 0 ? string.Format(text, args) : text;
    }

    private static Dictionary<string, string> Texts
    {
        get
        {
            if (Localize.texts == null)
            {
                Localize.texts = new Dictionary<string, string>();
                string path = Path.Combine(Path.GetDirectoryName(typeof(Localize).Assembly.Location), "Strings.txt");
                // The dictionary is assigned before the read, so if the read throws, later lookups
                // see an empty table and return their keys.
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    int i = line.IndexOf('=');
                    // A line needs text before its first '=', so lines without '=' and lines like
                    // "=x" are skipped. A later duplicate key overwrites an earlier one. Only the
                    // key is trimmed: " title = Hi" gives key "title" and text " Hi".
                    if (i > 0 && !line.StartsWith("#"))
                    {
                        Localize.texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Replace("\\n", "\n");
                    }
                }
            }
            return Localize.texts;
        }
    }
}
