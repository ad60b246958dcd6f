using System.IO;
using UnityEngine;

// Starts the game as the example does, on a save folder of the tests' own.
public static class Game {
    // A first start on this machine: no save and no settings, but the language when one is given.
    public static void Fresh(string language = "ENG") {
        string dir = Path.Combine(Path.GetTempPath(), "runics-tests-" + System.Environment.ProcessId);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Application.persistentDataPath = dir;
        File.Delete(Path.Combine(Application.streamingAssetsPath, "playerData.json"));
        Host.Reset();
        if (language != null) PlayerPrefs.SetString("language", language);
        Play.Start();
    }

    // The next start: what the last one saved is still there.
    public static void Restart() => Play.Start();

    // Runs the example's commands, one a line; what they print comes back.
    public static string Do(params string[] lines) {
        var output = new StringWriter();
        Play.Out = output;
        foreach (string line in lines) Play.Do(line);
        return output.ToString();
    }

    public static T Get<T>(string handle) where T : Component => Play.Find(handle).GetComponent<T>();
}
