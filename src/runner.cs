using System.IO;
using UnityEngine;

public class runner : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Writes a sample textSet with two runic names to textCNS.json under streaming assets,
    /// overwriting it.
    /// </summary>
    public void WriteData()
    {
        textSet set = new textSet();
        description rune01 = new description("", "", "", "", "");
        description rune02 = new description("", "", "", "", "");
        rune01.name = "Crescent";
        rune02.name = "Vanguard";
        description[] descriptions = new description[] { rune01, rune02 };
        set.runic_descriptions = descriptions;
        string jsonString = JsonUtility.ToJson(set);
        // The path uses a forward slash, which works on every platform.
        using (StreamWriter sw = new StreamWriter(Application.streamingAssetsPath + "/textCNS.json"))
        {
            sw.WriteLine(jsonString);
            // The using block already disposes the writer; these calls repeat that and have no
            // further effect.
            sw.Close();
            sw.Dispose();
        }
    }

    /// <summary>
    /// Reads the whole file into a string; throws if textCNS.json is not present.
    /// </summary>
    public string ReadData()
    {
        string jsonString;
        using (StreamReader sr = File.OpenText(Application.streamingAssetsPath + "/textCNS.json"))
        {
            jsonString = sr.ReadToEnd();
            sr.Close();
        }
        print(jsonString);
        return jsonString;
    }
}
