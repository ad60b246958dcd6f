/*
 * Runs the TextMeshPro dropdown sample through Game.Do and checks its text before and after
 * choices are made. The runner is tested against a temporary copy of textCNS.json, and the shipped
 * file is checked afterwards to be unchanged.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The samples that ship with the scripts: TextMeshPro's dropdown sample and the text-set runner.
public class SamplesTests {
    [Fact]
    public void DropdownSampleShowsBothChoicesOrAsksForOne() {
        Game.Fresh();
        string click = "call dropdownSample DropdownSample.OnButtonClick";
        // With no choice made, the click shows the error message.
        Assert.Contains("Canvas/dropdownSample/text: Error: Please make a selection", Game.Do(click, "show"));
        string s = Game.Do("choose dropdownWithoutPlaceholder 2", "choose dropdownWithPlaceholder 1", click, "show");
        // The values are listed in order, the dropdown without a placeholder first: 2 - 1.
        Assert.Contains("Canvas/dropdownSample/text: Selected values: | 2 - 1", s);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void RunnerWritesItsTextSetAndReadsItBack() {
        string shipped = Application.streamingAssetsPath, dir = Directory.CreateTempSubdirectory().FullName;
        string before = File.ReadAllText(Path.Combine(shipped, "textCNS.json"));
        File.Copy(Path.Combine(shipped, "textCNS.json"), Path.Combine(dir, "textCNS.json"), true);
        // Redirecting streamingAssetsPath makes WriteData and ReadData use the copy; the finally
        // block restores the path and deletes the directory even if an assert fails.
        Application.streamingAssetsPath = dir;
        try {
            Host.Reset();
            runner r = new GameObject("runner").AddComponent<runner>();
            r.WriteData();
            textSet set = JsonUtility.FromJson<textSet>(r.ReadData());
            Assert.Equal(new[] { "Crescent", "Vanguard" }, System.Array.ConvertAll(set.runic_descriptions, d => d.name));
            Assert.Empty(set.kinds_descriptions);
        } finally {
            Application.streamingAssetsPath = shipped;
            Directory.Delete(dir, true);
        }
        Assert.Equal(before, File.ReadAllText(Path.Combine(shipped, "textCNS.json")));
    }
}
