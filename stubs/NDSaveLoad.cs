// A small working replacement for the third-party save utility NDSaveLoad: integers by key,
// written to and read back from a plain text save file, one "key=value" a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class NDSaveLoad
{
    public static string path = "save.txt";
    static Dictionary<string, int> values = new Dictionary<string, int>();

    public static void SaveInt(string key, int value) { values[key] = value; }
    public static int LoadInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
    public static void Flush() { File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value)); }

    public static void LoadFromFile()
    {
        values = File.Exists(path) ? File.ReadLines(path).Select(line => line.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
    }
}
