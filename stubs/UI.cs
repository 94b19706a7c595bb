// Stand-in for Unity's UI Image, AudioMixer, SceneManager and TextMeshPro's text and dropdown:
// they hold their values; nothing is drawn or heard. SceneManager loads a scene at the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending, active;

        public static void LoadScene(string sceneName) { pending = sceneName; }
        public static Scene GetActiveScene() => new Scene { name = active };

        // Stand-in only: the host's builder of a scene's objects.
        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        // Every object not kept by DontDestroyOnLoad goes, then the scene is built; the frame wakes it.
        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending;
            pending = null;
            foreach (Transform root in Engine.roots.ToList())
                if (!root.gameObject.kept) Engine.Kill(root.gameObject);
            builders[active]();
        }

        internal static void Clear()
        {
            builders.Clear();
            pending = active = null;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color;
        public float fontSize;
    }

    public class TMP_Dropdown : Component
    {
        public class OptionData
        {
            public string text;
        }

        public int value;
        public List<OptionData> options = new List<OptionData>();

        public void ClearOptions() { options.Clear(); }
        public void AddOptions(List<string> newOptions) { options.AddRange(newOptions.Select(o => new OptionData { text = o })); }
        public void RefreshShownValue() { }
    }
}
