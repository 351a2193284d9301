// A plain stand-in for the Unity player, the host's part: it loads the first scene, then reads one
// command a line (click, enter, exit, drag, wait, key, show, quit), turns them into pointer events and
// frames, and prints the screen as text. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static Action<string> output = Console.WriteLine;

        #region Start

        /// <summary>Plays the first scene with commands from standard input; "--seed N" fixes the deal.</summary>
        public static void Run(string[] args, Dictionary<string, Action> scenes, string firstScene)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--seed") Random.InitState(int.Parse(args[i + 1], CultureInfo.InvariantCulture));
            }
            Start(scenes, firstScene);
            Run(Console.In);
        }

        public static void Run(TextReader input)
        {
            string line;
            while (!Engine.quitRequested && (line = input.ReadLine()) != null) Execute(line);
        }

        public static void Start(Dictionary<string, Action> scenes, string firstScene)
        {
            Engine.sceneBuilders.Clear();
            foreach (KeyValuePair<string, Action> scene in scenes) Engine.sceneBuilders[scene.Key] = scene.Value;
            Engine.quitRequested = false;
            Engine.loggedExceptions.Clear();
            Engine.LoadScene(firstScene);
        }

        #endregion

        #region Commands

        /// <summary>Runs one command line; returns what it printed.</summary>
        public static string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return "";
            string result = "";
            float seconds = 1f;
            if (words[0] == "wait" && words.Length > 1 && !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                words[0] = "usage: wait SECONDS";
            }
            switch (words[0])
            {
                case "click": result = Pointer(words, 1, (t, e) => Send<IPointerClickHandler>(t, h => h.OnPointerClick(e))); break;
                case "enter": result = Pointer(words, 1, (t, e) => Send<IPointerEnterHandler>(t, h => h.OnPointerEnter(e))); break;
                case "exit": result = Pointer(words, 1, (t, e) => Send<IPointerExitHandler>(t, h => h.OnPointerExit(e))); break;
                case "drag": result = words.Length < 3 ? "usage: drag PATH TO" : Drag(words[1], words[2]); break;
                case "wait": Wait(seconds); break;
                case "key": result = Key(words.Length > 1 ? words[1] : ""); break;
                case "show": result = Show(words.Length > 1 ? words[1] : ""); break;
                case "quit": Engine.quitRequested = true; break;
                default: result = words[0].StartsWith("usage") ? words[0] : "unknown command: " + words[0] + " (click, enter, exit, drag, wait, key, show, quit)"; break;
            }
            if (result.Length > 0) output(result.TrimEnd('\n'));
            return result;
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Round(seconds / Engine.deltaTime);
            for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Frame();
        }

        static string Key(string name)
        {
            KeyCode key;
            if (!Enum.TryParse(name, true, out key)) return "unknown key: " + name;
            Input.PressKey(key);
            Engine.Frame();
            return "";
        }

        static string Pointer(string[] words, int index, Action<GameObject, PointerEventData> send)
        {
            if (words.Length <= index) return "usage: " + words[0] + " PATH";
            string problem;
            GameObject target = Target(words[index], out problem);
            if (target == null) return problem;
            // Both the event position and Input.mousePosition take the target's world position
            // here, where Unity gives screen coordinates in pixels.
            PointerEventData e = new PointerEventData { position = target.transform.position };
            Input.mousePosition = target.transform.position;
            send(target, e);
            Engine.Frame();
            return "";
        }

        static string Drag(string from, string to)
        {
            string problem;
            GameObject source = Target(from, out problem);
            if (source == null) return problem;
            GameObject dragged = Handler<IDragHandler>(source) ?? Handler<IBeginDragHandler>(source);
            if (dragged == null) return from + " cannot be dragged";
            GameObject target = Find(to);
            if (target == null) return "no object at " + to;

            PointerEventData e = new PointerEventData { position = source.transform.position, pointerDrag = dragged };
            Input.mousePosition = e.position;
            Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(e));
            Wait(0.1f);
            e.position = target.transform.position;
            Input.mousePosition = e.position;
            Send<IDragHandler>(dragged, h => h.OnDrag(e));
            Wait(0.1f);
            // A dragged object destroyed meanwhile is no longer dropped, as in the engine's event system.
            if (dragged == null) return from + " was destroyed while dragged";
            if (Target(to, out problem) != null) Send<IDropHandler>(target, h => h.OnDrop(e));
            Send<IEndDragHandler>(dragged, h => h.OnEndDrag(e));
            Engine.Frame();
            return "";
        }

        /// <summary>An inactive target, or one whose Image/Text has raycastTarget off, takes no pointer event.</summary>
        static GameObject Target(string path, out string problem)
        {
            problem = null;
            GameObject go = Find(path);
            if (go == null) { problem = "no object at " + path; return null; }
            if (!go.activeInHierarchy) { problem = path + " is not active"; return null; }
            Graphic g = go.GetComponent<Graphic>();
            if (g != null && !g.raycastTarget) { problem = path + " takes no pointer event"; return null; }
            return go;
        }

        /// <summary>The target itself or its nearest ancestor with an enabled handler of that kind.</summary>
        static GameObject Handler<T>(GameObject target)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                foreach (T h in t.gameObject.GetComponents<T>())
                {
                    Behaviour b = h as Behaviour;
                    if (b == null || b.enabled) return t.gameObject;
                }
            }
            return null;
        }

        static void Send<T>(GameObject target, Action<T> call)
        {
            GameObject handler = Handler<T>(target);
            if (handler == null) return;
            foreach (T h in handler.GetComponents<T>())
            {
                Behaviour b = h as Behaviour;
                if (b != null && (!b.enabled || b.destroyed)) continue;
                try
                {
                    call(h);
                }
                catch (Exception ex)
                {
                    Engine.LogException(ex);
                }
            }
        }

        #endregion

        #region Paths

        /// <summary>Names from a root joined by '/'; name[i] is the i-th child of that name (0-based).</summary>
        public static GameObject Find(string path)
        {
            List<Transform> level = Engine.Roots();
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                string name = part;
                int index = 0;
                int open = part.LastIndexOf('[');
                if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))
                {
                    name = part.Substring(0, open);
                }
                found = null;
                foreach (Transform t in level)
                {
                    if (t.destroyed || t.gameObject.name != name) continue;
                    if (index-- == 0) { found = t; break; }
                }
                if (found == null) return null;
                level = found.children;
            }
            return found == null ? null : found.gameObject;
        }

        public static string PathOf(GameObject go)
        {
            string path = "";
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                List<Transform> siblings = t.parent == null ? Engine.Roots() : t.parent.children;
                int same = 0, index = 0;
                foreach (Transform s in siblings)
                {
                    if (s.destroyed || s.gameObject.name != t.gameObject.name) continue;
                    if (s == t) index = same;
                    same++;
                }
                string part = same > 1 ? t.gameObject.name + "[" + index + "]" : t.gameObject.name;
                path = path.Length == 0 ? part : part + "/" + path;
            }
            return path;
        }

        #endregion

        #region Screen

        /// <summary>Each active object under path that shows something, indented by depth.</summary>
        public static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (path.Length == 0)
            {
                sb.Append("scene ").Append(Engine.loadedScene).Append('\n');
                foreach (Transform root in Engine.Roots()) ShowTree(root, 0, sb);
            }
            else
            {
                GameObject go = Find(path);
                if (go == null) return "no object at " + path;
                if (!go.activeInHierarchy) return path + " is not active";
                ShowTree(go.transform, 0, sb);
            }
            return sb.ToString();
        }

        static void ShowTree(Transform t, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!go.activeSelf || go.destroyed || t.localScale.x == 0 || t.localScale.y == 0) return;
            string line = Describe(go);
            if (line.Length > 0) sb.Append(new string(' ', depth * 2)).Append(PathOf(go)).Append(line).Append('\n');
            foreach (Transform child in t.children.ToArray()) ShowTree(child, depth + 1, sb);
        }

        static string Describe(GameObject go)
        {
            StringBuilder sb = new StringBuilder();
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.color.a > 0 && text.text.Length > 0)
            {
                sb.Append(" \"").Append(text.text).Append('"');
                if (text.color != Color.white) sb.Append(' ').Append(text.color);
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.color.a > 0)
            {
                sb.Append(" <").Append(image.sprite == null ? "blank" : image.sprite.name).Append('>');
                if (image.color != Color.white) sb.Append(' ').Append(image.color);
            }
            BoxCollider2D box = go.GetComponent<BoxCollider2D>();
            if (sb.Length > 0 && box != null && box.enabled) sb.Append(" at ").Append((Vector2)go.transform.position);
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.enabled && button.interactable ? " [button]" : " [button disabled]");
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
            Animator anim = go.GetComponent<Animator>();
            if (anim != null) sb.Append(" {").Append(anim.currentState).Append('}');
            foreach (AudioSource audio in go.GetComponents<AudioSource>())
            {
                if (audio.clip != null) sb.Append(" ♪").Append(audio.clip.name).Append(audio.isPlaying ? " (playing)" : "");
            }
            return sb.ToString();
        }

        #endregion
    }
}
