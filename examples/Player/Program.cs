using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The start: builds the scenes, runs the frames and takes the player's taps and typing as
    /// commands read from standard input, one a line.
    /// </summary>
    public static class Program
    {
        private const string Usage =
@"usage: dotnet run --project examples/Player -- <server address, e.g. http://127.0.0.1:5080/>
commands (one a line; after each the frames run until idle, then '> ok' or '> error: ...'):
  show                             active objects as a tree: name [components] = text or picture
  type <object> <text>             set the InputField's text (the rest of the line)
  toggle <object> on|off           set the Toggle
  click <object> <Method>          call that public parameterless method on the object's first component having it
  wait <seconds>                   let game time pass
  quit
<object> is an active object's name; quote it when it holds spaces (""Main Camera"" or Main\ Camera);
add #n for the n-th active object of that name (PanelRaceChooserItemPrefab(Clone)#2).
Lines that are empty or start with # are skipped.";

        // Game seconds a command's frames run past the last activity (a Start, a reply, a scene load):
        // short enough that a 2 s error text or a 5 s message is still up for the next `show`.
        private const float Horizon = 1.5f;

        private static string _scene;

        public static int Main(string[] args)
        {
            if (args.Length < 1 || args[0] == "-h" || args[0] == "--help")
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            Configure(args[0]);

            EngineHost.LoadScene("SplashScene");
            Console.Write(ReportScene());
            EngineHost.RunUntilIdle(5f);   // the splash waits 4 s before it opens login
            Console.Write(ReportScene());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line == "quit")
                    break;
                Console.Write(Execute(line));
            }
            return 0;
        }

        /// <summary>Points the game at the server and registers the scene table.</summary>
        public static void Configure(string address)
        {
            // InternetUtil opens http://www.google.com: send plain-HTTP requests to the stand-in
            // server as proxy, except those to loopback, which go straight. Set before any
            // HttpClient or WebClient reads the setting.
            foreach (var key in new[] { "HTTP_PROXY", "http_proxy" })
                Environment.SetEnvironmentVariable(key, address);
            foreach (var key in new[] { "NO_PROXY", "no_proxy" })
                Environment.SetEnvironmentVariable(key, "127.0.0.1,localhost,::1");

            FactoryWebservice.Reset();
            FactoryWebservice.SetURL(address);
            SceneTable.Register(FindAssets());
        }

        /// <summary>Runs one command, then the frames until idle; returns what the player prints for it.</summary>
        public static string Execute(string line)
        {
            string result;
            try
            {
                result = Run(line);
            }
            catch (Exception e)
            {
                result = "error: " + e.Message;
            }
            EngineHost.RunUntilIdle(Horizon);
            int cut = result.LastIndexOf('\n') + 1;   // show's tree comes before its last line
            return result.Substring(0, cut) + ReportScene() + "> " + result.Substring(cut) + "\n";
        }

        private static string Run(string line)
        {
            string rest;
            string command = Token(line, out rest);
            switch (command)
            {
                case "show":
                    var tree = new StringBuilder();
                    foreach (var root in EngineHost.Roots)
                        Show(root, 0, tree);
                    return tree + "ok";
                case "wait":
                    EngineHost.Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                    return "ok";
                case "type":
                    Find<InputField>(Token(rest, out rest)).text = rest;
                    return "ok";
                case "toggle":
                    var toggle = Find<Toggle>(Token(rest, out rest));
                    if (rest != "on" && rest != "off")
                        return "error: say on or off";
                    toggle.isOn = rest == "on";
                    return "ok";
                case "click":
                    return Click(FindObject(Token(rest, out rest)), Token(rest, out rest));
                default:
                    return "error: unknown command '" + command + "' (show, type, toggle, click, wait, quit)";
            }
        }

        private static string Click(GameObject target, string method)
        {
            foreach (var component in target.GetComponents())
            {
                var info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
                if (info == null)
                    continue;
                try
                {
                    info.Invoke(component, null);
                }
                catch (TargetInvocationException e)
                {
                    // As after a button in Unity, the game goes on; the reader sees where it threw.
                    var lines = e.InnerException.ToString().Split('\n');
                    string at = lines.FirstOrDefault(l => l.Contains(".cs:line")) ?? "";
                    return "error: " + component.GetType().Name + "." + method + " threw " + lines[0].Trim() + " " + at.Trim();
                }
                return "ok";
            }
            return "error: no public parameterless method " + method + " on '" + target.name + "'";
        }

        /// <summary>Prints an active object and its active children, one a line, indented.</summary>
        private static void Show(GameObject go, int depth, StringBuilder tree)
        {
            if (go == null || !go.activeSelf)
                return;
            var line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
            var components = go.GetComponents().Where(c => !(c is Transform)).ToList();
            if (components.Count > 0)
                line.Append(" [").Append(string.Join(", ", components.Select(c => c.GetType().Name))).Append(']');
            foreach (var c in components)
            {
                if (c is Text text)
                    line.Append(" = \"").Append(OneLine(text.text)).Append('"');
                else if (c is InputField input)
                    line.Append(" = \"").Append(OneLine(input.text)).Append('"');
                else if (c is Toggle toggle)
                    line.Append(toggle.isOn ? " = on" : " = off");
                else if (c is Image image && image.sprite != null)
                    line.Append(" = picture \"").Append(image.sprite.name).Append('"');
            }
            tree.Append(line).Append('\n');
            for (int i = 0; i < go.transform.childCount; i++)
                Show(go.transform.GetChild(i).gameObject, depth + 1, tree);
        }

        private static string OneLine(string s)
        {
            return (s ?? string.Empty).Replace("\r", "").Replace("\n", "\\n");
        }

        private static T Find<T>(string name) where T : Component
        {
            var go = FindObject(name);
            // GetComponents, not GetComponent<T>, which would add a T to an object that lacks one.
            var component = go.GetComponents().OfType<T>().FirstOrDefault();
            if (component == null)
                throw new ArgumentException("'" + go.name + "' has no " + typeof(T).Name);
            return component;
        }

        /// <summary>The active object of that name ("name#n": the n-th, in the order show prints).</summary>
        private static GameObject FindObject(string name)
        {
            int index = 1;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
            {
                index = n;
                name = name.Substring(0, hash);
            }
            var found = EngineHost.Roots.SelectMany(Active).Where(go => go.name == name).Skip(index - 1).FirstOrDefault();
            if (found == null)
                throw new ArgumentException("no active object '" + name + "'" + (index > 1 ? " #" + index : ""));
            return found;
        }

        private static IEnumerable<GameObject> Active(GameObject go)
        {
            if (go == null || !go.activeSelf)
                yield break;
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
                foreach (var child in Active(go.transform.GetChild(i).gameObject))
                    yield return child;
        }

        /// <summary>
        /// Splits off the first word: "quoted words", or a word whose spaces are escaped with \.
        /// </summary>
        private static string Token(string s, out string rest)
        {
            s = s.TrimStart();
            var token = new StringBuilder();
            int i = 0;
            if (s.StartsWith("\""))
            {
                int end = s.IndexOf('"', 1);
                if (end < 0)
                    throw new ArgumentException("missing closing quote");
                token.Append(s, 1, end - 1);
                i = end + 1;
            }
            else
            {
                for (; i < s.Length && s[i] != ' '; i++)
                {
                    if (s[i] == '\\' && i + 1 < s.Length)
                        i++;
                    token.Append(s[i]);
                }
            }
            rest = i < s.Length ? s.Substring(i + 1) : string.Empty;
            if (token.Length == 0)
                throw new ArgumentException("missing argument");
            return token.ToString();
        }

        private static string ReportScene()
        {
            if (EngineHost.ActiveScene == _scene)
                return "";
            _scene = EngineHost.ActiveScene;
            return "scene: " + _scene + "\n";
        }

        /// <summary>The assets/ folder of the work tree: looked for upwards from here and from the program.</summary>
        private static string FindAssets()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var candidate = Path.Combine(dir.FullName, "assets");
                    if (File.Exists(Path.Combine(candidate, "itemMaterialObjectDatabase.json")))
                        return candidate;
                }
            }
            throw new DirectoryNotFoundException("assets/ with the catalogue JSON files not found");
        }
    }
}
