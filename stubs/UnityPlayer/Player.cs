// Stands in for the Unity player on the phone: builds the main scene or a sample scene, runs its frames and plays it from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
    public class Player
    {
        /// <summary>
        /// Every frame advances the clock by exactly this step; the Unity player's frame time
        /// follows real time and varies from frame to frame.
        /// </summary>
        const float Step = 1f / 30f;
        public Transform Canvas;
        bool ended;

        // The scenes that it can start or load, each built in code as the engine would load it; "" is the main scene.
        static readonly Dictionary<string, Func<GameObject[]>> Scenes = new Dictionary<string, Func<GameObject[]>>
        {
            [""] = MainScene,
            ["UmengDemo"] = Menu<Entry>,
            ["AnalyticsEntry"] = Menu<AnalyticsEntry>,
            ["ZYSDKExample"] = SdkSample
        };

        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "";
            if (!Scenes.ContainsKey(scene))
            {
                Console.Out.WriteLine("no scene " + scene + " (UmengDemo, AnalyticsEntry, ZYSDKExample, or none for the main scene)");
                return 1;
            }
            Player player = Start(scene);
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

        // A scene, the main scene when none is named; then one frame runs.
        public static Player Start(string scene = "")
        {
            Engine.NewScene();
            var player = new Player();
            foreach (string name in Scenes.Keys)
            {
                Application.scenes[name] = () => player.Load(name);
            }
            player.Load(scene);
            player.Frames(Step);
            return player;
        }

        // The roots are built inactive, then woken in turn.
        void Load(string scene)
        {
            Engine.DestroyAll();
            GameObject[] roots = Scenes[scene]();
            foreach (GameObject go in roots)
            {
                go.SetActive(true);
            }
            Canvas = Array.Find(roots, go => go.name == "Canvas")?.transform;
        }

        static GameObject[] MainScene()
        {
            GameObject sdk = Root("AndroidSDK");
            sdk.AddComponent<ZYTools>();
            sdk.AddComponent<AndroidSDK>();
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<UIManager>();
            GameObject main = Root("ApplicationMain");
            main.AddComponent<ApplicationMain>();
            return new[] { sdk, canvas, main };
        }

        // The Umeng sample's scenes: one root with its menu.
        static GameObject[] Menu<T>() where T : MonoBehaviour
        {
            GameObject root = Root(typeof(T).Name);
            root.AddComponent<T>();
            return new[] { root };
        }

        // The ZY SDK's sample: the SDK and the sample on one object, its Output text and a button for each of its features.
        static GameObject[] SdkSample()
        {
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            GameObject go = Child(canvas, "ZYSDKExample");
            ZYTools zyTools = go.AddComponent<ZYTools>();
            ZYSDKExample sample = go.AddComponent<ZYSDKExample>();
            sample.zyTools = zyTools;
            sample.outputText = Child(go, "Output").AddComponent<Text>();
            foreach (MethodInfo method in typeof(ZYSDKExample).GetMethods())
            {
                if (method.Name.EndsWith("ButtonClicked"))
                {
                    Child(go, method.Name).AddComponent<Button>().onClick.AddListener(() => method.Invoke(sample, null));
                }
            }
            return new[] { canvas };
        }

        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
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
                case "send":
                    Send(arg.Split(' ', 3));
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
                    Console.Out.WriteLine("unknown command: " + words[0] + " (click PATH, show, send OBJECT METHOD [ARG], wait SECONDS, key NAME, pause, resume, quit)");
                    return;
            }
            Frames(2);
        }

        void Click(string path)
        {
            // A click goes straight to the object found by path; the Unity player routes a touch
            // through the event system, which raycasts from the touch position to the topmost
            // graphic under it.
            Transform t = Canvas?.Find(path);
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

        // The device's answer, as UnitySendMessage delivers it: METHOD with the string ARG on the object named OBJECT.
        static void Send(string[] words)
        {
            GameObject go = Engine.Find(words[0]);
            if (go == null)
            {
                Console.Out.WriteLine("send: no object " + words[0]);
            }
            else if (words.Length < 2 || !Engine.SendMessage(go, words[1], words.Length > 2 ? words[2] : ""))
            {
                Console.Out.WriteLine("send: no " + (words.Length < 2 ? "METHOD" : words[1]) + " on " + words[0]);
            }
        }

        // Each open screen, then each active object under it that shows a text, a button or a sprite.
        void Show()
        {
            for (int i = 0; Canvas != null && i < Canvas.childCount; i++)
            {
                Transform screen = Canvas.GetChild(i);
                if (screen.gameObject.activeSelf)
                {
                    Console.Out.WriteLine("== " + screen.name);
                    Show(screen, "");
                }
            }
            foreach (string label in GUI.drawn)
            {
                Console.Out.WriteLine("GUI \"" + label + "\" button");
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
