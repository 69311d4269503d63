// Stands in for the Unity player: builds the main scene, runs its frames and plays it from typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
    public class Player
    {
        const float Step = 1f / 30f;
        public Transform Canvas;
        bool ended;

        public static int Main()
        {
            Player player = Start();
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                line = line.Trim();
                if (line != "")
                {
                    player.Command(line);
                }
                if (line == "quit")
                {
                    return 0;
                }
            }
            player.End();
            return 0;
        }

        // The main scene: its roots are built inactive, then woken in turn, then one frame runs.
        public static Player Start()
        {
            Engine.NewScene();
            GameObject sdk = Root("AndroidSDK");
            sdk.AddComponent<ZYTools>();
            sdk.AddComponent<AndroidSDK>();
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<UIManager>();
            GameObject main = Root("ApplicationMain");
            main.AddComponent<ApplicationMain>();
            foreach (GameObject go in new[] { sdk, canvas, main })
            {
                go.SetActive(true);
            }
            var player = new Player { Canvas = canvas.transform };
            player.Frames(Step);
            return player;
        }

        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        public void Frames(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
            {
                Engine.Frame(Step);
            }
        }

        public void End()
        {
            if (!ended)
            {
                ended = true;
                Engine.Broadcast("OnApplicationQuit", null);
                Engine.DestroyAll();
            }
        }

        public void Command(string line)
        {
            Console.Out.WriteLine("> " + line);
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    Click(arg);
                    break;
                case "show":
                    Show();
                    break;
                case "wait":
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    {
                        Frames(seconds);
                    }
                    else
                    {
                        Console.Out.WriteLine("wait: not a number of seconds: " + arg);
                    }
                    break;
                case "key":
                    if (Enum.TryParse(arg, true, out KeyCode key))
                    {
                        Input.Press(key);
                    }
                    else
                    {
                        Console.Out.WriteLine("key: no key " + arg);
                    }
                    break;
                case "pause":
                case "resume":
                    Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                    Engine.Broadcast("OnApplicationFocus", words[0] == "resume");
                    break;
                case "quit":
                    End();
                    return;
                default:
                    Console.Out.WriteLine("unknown command: " + words[0] + " (click PATH, show, wait SECONDS, key NAME, pause, resume, quit)");
                    return;
            }
            Frames(2);
        }

        void Click(string path)
        {
            Transform t = Canvas.Find(path);
            if (t == null)
            {
                if (!GUI.Click(path))
                {
                    Console.Out.WriteLine("click: no object " + path);
                }
                return;
            }
            Button button = t.GetComponent<Button>();
            Image image = t.GetComponent<Image>();
            if (button == null)
            {
                Console.Out.WriteLine("click: " + path + " has no Button");
            }
            else if (!t.gameObject.activeInHierarchy || !button.enabled)
            {
                Console.Out.WriteLine("click: " + path + " is not active");
            }
            else if (image != null && !image.raycastTarget)
            {
                Console.Out.WriteLine("click: " + path + " lets no raycast through");
            }
            else
            {
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }

        // Each open screen, then each active object under it that shows a text, a button or a sprite.
        void Show()
        {
            for (int i = 0; i < Canvas.childCount; i++)
            {
                Transform screen = Canvas.GetChild(i);
                if (screen.gameObject.activeSelf)
                {
                    Console.Out.WriteLine("== " + screen.name);
                    Show(screen, "");
                }
            }
        }

        static void Show(Transform parent, string prefix)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform t = parent.GetChild(i);
                if (!t.gameObject.activeSelf)
                {
                    continue;
                }
                string line = "";
                Text text = t.GetComponent<Text>();
                Button button = t.GetComponent<Button>();
                Image image = t.GetComponent<Image>();
                if (text != null && text.enabled)
                {
                    line += " text=\"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
                }
                if (button != null && button.enabled)
                {
                    line += image != null && !image.raycastTarget ? " button(blocked)" : " button";
                }
                if (image != null && image.enabled && image.sprite != null)
                {
                    line += " sprite=" + image.sprite.name;
                }
                if (line != "")
                {
                    Vector3 p = t.position;
                    Console.Out.WriteLine(prefix + t.name + line + " @" + Round(p.x) + "," + Round(p.y));
                }
                Show(t, prefix + t.name + "/");
            }
        }

        static int Round(float v) => (int)Math.Round(v, MidpointRounding.AwayFromZero);
    }
}
