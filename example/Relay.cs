// Plays Unity's part at a console: starts at MainMenu, sends each typed line as a click, runs the frames
// long enough for an enemy turn and prints the scene's name and every visible text.
using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Relay
{
    public static void Main()
    {
        Scenes.Start();
        Console.Write(Texts());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // A notice shows for a second, so the texts are printed then and again after the turn.
                Click(line);
                Engine.Run(0.5f);
                string shown = Texts();
                Console.Write(shown);
                Engine.Run(8);
                string after = Texts();
                if (after != shown) Console.Write(after);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    // "Name[#index] Method [argument]" clicks an active object, "Name[#index] pick N" chooses a dropdown's
    // option, and "rightclick" holds the right mouse button for a frame.
    public static void Click(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "rightclick")
        {
            Input.SetKey(KeyCode.Mouse1, true);
            Engine.Frame();
            Input.SetKey(KeyCode.Mouse1, false);
            return;
        }
        string[] name = words[0].Split('#');
        GameObject target = Named(name[0]).ElementAtOrDefault(name.Length > 1 ? int.Parse(name[1]) : 0) ?? throw new ArgumentException("no active object " + words[0]);
        if (words[1] == "pick") target.GetComponent<TMP_Dropdown>().value = int.Parse(words[2]);
        else target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
    }

    // Active objects of that name, in the order of the hierarchy.
    public static GameObject[] Named(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(go => go.name == name).ToArray();

    static string Texts()
    {
        StringBuilder texts = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            TMP_Dropdown dropdown = t.GetComponent<TMP_Dropdown>();
            Sprite sprite = t.GetComponent<Image>()?.overrideSprite;
            string shown = t.GetComponent<TextMeshProUGUI>()?.text
                ?? (dropdown != null ? dropdown.options.ElementAtOrDefault(dropdown.value)?.text ?? "-" : sprite != null ? "[" + sprite.name + "]" : "");
            if (shown == "") continue;
            // Named after the nearest object with a script, which is what a line clicks.
            Transform owner = t;
            for (Transform o = t; o != null; o = o.parent)
                if (o.GetComponent<MonoBehaviour>() != null) { owner = o; break; }
            GameObject[] same = Named(owner.gameObject.name);
            texts.AppendLine(owner.gameObject.name + (same.Length > 1 ? "#" + Array.IndexOf(same, owner.gameObject) : "") + ": " + shown.Replace("\n", " "));
        }
        return texts.ToString();
    }
}
