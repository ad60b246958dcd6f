using System.IO;
using UnityEngine;

// Starts the game as the example does, on a save folder of the tests' own.
public static class Game {
    static string data;

    // A first start on this machine: no save and no settings, but the language when one is given
    // (a save folder of this test run, so runs side by side do not share it).
    public static void Fresh(string language = "ENG") {
        string dir = Path.Combine(Path.GetTempPath(), "runics-tests-" + System.Environment.ProcessId);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Application.persistentDataPath = dir;
        if (data == null) {
            // A copy of the game data, so the save the game also writes beside it stays out of the repo.
            data = Directory.CreateDirectory(dir + "-data").FullName;
            foreach (string f in Directory.GetFiles(Application.streamingAssetsPath)) File.Copy(f, Path.Combine(data, Path.GetFileName(f)), true);
            Application.streamingAssetsPath = data;
        }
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
