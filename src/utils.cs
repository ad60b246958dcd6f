/*
 * Static helpers shared across the game. They format numbers with magnitude suffixes and load
 * spreadsheet and JSON data from StreamingAssets. They also map grid offsets, make weighted or
 * unweighted random picks, and copy objects by reflection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using ExcelDataReader;

public class utils : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }

    /// <summary>
    /// Formats a value already scaled below 1000. Zero gives "0". Values under 0.995 keep two
    /// decimals with a leading "0" unless rounding. roundToInt uses N0. Near-integers drop
    /// decimals, and anything else keeps two decimals.
    /// </summary>
    public static string in1000ToStr(float f, bool roundToInt) {
        if (f == 0) {
            return "0";
        }
        
        // "#.00" prints no leading zero, so it is prepended. For example, 0.5 gives "0.50".
        if (Mathf.Abs(f) < 0.995 && !roundToInt) {
            return "0" + f.ToString("#.00");
        }

        if (roundToInt) {
            return f.ToString("N0");
        }

        // Treats values within 0.001 of an integer as whole. For example, 12.0004 prints "12".
        if (f % 1 < 0.001 || f % 1 > 0.999) {
            return f.ToString("N0");
        }

        return f.ToString("#.00");
    }

	public static int calculatePrice(int tier) {
		// Squares tier + 1, so tier 2 costs 9.
		return (int)Mathf.Pow(tier+1, 2);
	}
    /// <summary>
    /// Divides by 1000 until the value is below 1000, counting steps to pick a suffix. For example,
    /// 1,234,567 takes two divisions, so exp is 1 and the result is "1.23M". Passing unroundAtHigh
    /// false would give "1M" instead. More divisions than there are suffixes produce "inf".
    /// </summary>
    public static string floatToStr(float f, bool unroundAtHigh = true, bool roundAtLow = true, bool limitedReading = false, int digitsKept = 2) {
        limitedReading = false;
        // Looks up the object named implicitPlayer on every call to read its readLimit.
        playerManager pm = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        if (pm != null && pm.readLimit <= Mathf.Abs(f)) {
            // Only magnitudes above 10^36 that also reach readLimit produce the placeholder
            // string.
            if (limitedReading || Mathf.Abs(f) > Mathf.Pow(10, 36)) {
                return "@#!inf?";
            }
        }

        int exp = -1;
        string[] suffixes = {"K", "M", "B", "T", "q", "Q", "s", "S", "O", "N", "D"};
        string toRet = "";

        // The sign is stripped first, so the scaling loop and formatting only see non-negative
        // values.
        if (f < 0) {
            f *= -1;
            toRet += "-";
        }


        if (f == 0) {
            return "0";
        }
        while (Mathf.Abs(f) >= 1000) {
            exp++;
            f /= 1000;
        }

        if (exp >= 0) {
            if (exp < suffixes.Length) {
                toRet += in1000ToStr(f, !unroundAtHigh) + suffixes[exp];
            } else {
                toRet += "inf";
            }
        } else {
            toRet += in1000ToStr(f, roundAtLow);
        }

        return toRet;
        
    }

    /// <summary>
    /// Converts any object through ToString and float.TryParse. Null or unparseable input yields 0.
    /// </summary>
    public float StrToFloat(object value) {
        if (value == null) {
            return 0;
        }
        float returning;
        if (float.TryParse(value.ToString(), out returning)) {
            return returning;
        } else {
            return 0;
        }
    }


  	/// <summary>
  	/// Reads the first sheet of an xlsx file in StreamingAssets and skips row 0 as a header. Each
  	/// later row becomes a list at index i - 1. Empty cells are dropped, so later values shift left
  	/// within their row.
  	/// </summary>
  	public static List<List<string>> loadData(string fileName) {
        using FileStream stream = File.Open(Application.streamingAssetsPath + "/" + fileName, FileMode.Open, FileAccess.Read);
        using var reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        DataSet result = reader.AsDataSet();
        if (result == null) {
            Debug.Log("result is null.");
        }
        int columns = result.Tables[0].Columns.Count;
        int rows = result.Tables[0].Rows.Count;
        
        List<List<string>> returning = new List<List<string>>();

        for (int i = 1; i < rows; i++) {
            string cell = null;
            returning.Add(new List<string>());
            for (int j = 0; j < columns; j++) {
                cell = result.Tables[0].Rows[i][j].ToString();
                if (cell != "") {
                    returning[i-1].Add(cell);
                }
            }
        }

        stream.Close();
        return returning;
    }
    
    public static float distanceFrom(Vector3 thisposition, Vector3 point) {
        return (thisposition - point).magnitude;
    }
	
	public static Vector3 mouse2World(Camera theCamera, Vector3 mousePosition) {
		// Setting z to the camera's distance from z = 0 makes ScreenToWorldPoint return a point at
		// that depth in front of the camera.
		mousePosition.z = Mathf.Abs( theCamera.transform.position.z );
		return theCamera.ScreenToWorldPoint( mousePosition );
	}


    public static string ReadJsonData(string fileName = "", string prevPath = "")
    {
        // An empty prevPath falls back to the StreamingAssets folder.
        if (prevPath == "") {
            prevPath = Application.streamingAssetsPath + "/";
        }
        using (StreamReader r = File.OpenText(prevPath + fileName))
        {
            string json = r.ReadToEnd();
            r.Close();
            return json;
        }
    }

    /// <summary>
    /// Creates a new instance through its parameterless constructor and copies every field value as
    /// is. Reference-type fields in the copy therefore point to the same objects as the original.
    /// Strings and value types are returned unchanged.
    /// </summary>
    public static T DeepCopy<T>(T obj)
    {
        //if obj is null return null;
        if (obj == null)
            return obj;

        //Get the type of obj
        var type = obj.GetType();

        //if obj is a string or a value type then return it
        if (obj is string || type.IsValueType)
            return obj;

        //create an instance of that type
        var newInstance = System.Activator.CreateInstance(type);

        //Enum trough each field of that type and set it's value using the same method
        foreach (var field
            in type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public))
        {
            field.SetValue(newInstance, field.GetValue(obj));
        }

        return (T)newInstance;
    }

    /// <summary>
    /// The components cross over: direction[0] offsets selfGrid[0] into ret[1]. For example,
    /// direction {1,0} with selfGrid {2,4} gives {4,3}. Results outside a 5 by 10 grid become
    /// {-1,-1}.
    /// </summary>
    public static int[] calculateEffectGrid(int[] direction, int[] selfGrid) {
        int[] ret = new int[2];
        ret[1] = direction[0] + selfGrid[0];
        ret[0] = direction[1] + selfGrid[1];
        if (!checkIfValidPlot(ret)) {
            return new int[] {-1, -1};
        }
        return ret;
    }
    
    private static bool checkIfValidPlot(int[] plot) {
        if (plot[0] < 0 || plot[1] < 0 || plot[0] > 4 || plot[1] > 9) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Picks count distinct elements without replacement by removing each chosen one from a working
    /// copy. If the list is shorter than count, the whole copy comes back in its original order.
    /// </summary>
    public static List<T> GetRandomElements<T>(List<T> list, int count)
    {
        List<T> remaining = new List<T>(list);
        if (list.Count < count) {
            return remaining;
        }
        List<T> elements = new List<T>();
        for (int i = 0; i < count; i++)
        {
            int index = UnityEngine.Random.Range(0, remaining.Count);
            elements.Add(remaining[index]);
            remaining.RemoveAt(index);
        }
        return elements;
    }

    /// <summary>
    /// Walks cumulative chances. For example, with chances {0.5, 0.3, 0.2} and a decision of 0.6,
    /// the first check fails and 0.1 remains, which is below 0.3, so tier 2 is returned. If no
    /// bucket matches, the result is 5 regardless of the array length.
    /// </summary>
    public static int decideTier(float tierDecision, float[] chances) {
        for (int i = 0; i < chances.Length; i++) {
            if (tierDecision < chances[i]) {
                return i+1;
            }
            tierDecision -= chances[i];
        }
        return 5;
    }
    
    public static void XYLookat(GameObject rotator, Vector3 target) {
        // Rotates about z so the object's +x axis points at the target in the XY plane.
        float angle = Mathf.Atan2(target.y - rotator.transform.position.y, target.x - rotator.transform.position.x) * Mathf.Rad2Deg;
		rotator.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    /// <summary>
    /// Keys and values that implement ICloneable are cloned, and all others are shared with the
    /// original table.
    /// </summary>
    public static System.Collections.Hashtable DeepCopyHashtable(System.Collections.Hashtable original)
    {
        if (original == null) return null;

        System.Collections.Hashtable ret = new System.Collections.Hashtable(original.Count);

        foreach (System.Collections.DictionaryEntry kvp in original)
        {
            var key = kvp.Key;
            object clonedKey = (key as System.ICloneable)?.Clone() ?? key;

            var value = kvp.Value;
            object clonedValue = (value as System.ICloneable)?.Clone() ?? value;

            ret.Add(clonedKey, clonedValue);
        }

        return ret;
    }

    /// <summary>
    /// Weighted pick. For example, with weights {a:3, b:1}, the roll is 0 to 3, and only a roll of
    /// 3 selects b. If no entry is reached, for example when all weights are zero, default(T) is
    /// returned.
    /// </summary>
    public static T GetRandomElement<T>(Dictionary<T, int> elements)
    {
        int totalChance = 0;
        foreach (int chance in elements.Values)
        {
            totalChance += chance;
        }

        int rng = Random.Range(0, totalChance);

        foreach (KeyValuePair<T, int> element in elements)
        {
            if (rng < element.Value)
            {
                return element.Key;
            }
            rng -= element.Value;
        }

        return default(T);
    }

    public static string generateStarStr(int stars) {
        string starstr = "";
        // Zero stars shows a single half-star.
        if (stars == 0) {
            starstr += runic.halfStarstring;
        }
        for (int i = 0; i < stars; i++) {
            starstr += runic.starString;
        }

        return starstr;
    }

    /// <summary>
    /// Difficulty 1 gives 1, difficulty 2 gives 2 and difficulty 3 gives 4. Values below 0.01 use
    /// the fixed 0.675.
    /// </summary>
    public static float calcNumericalDifficulty(float difficulty) {
        if (difficulty < 0.01f) {
            return 0.675f;
        }
        return Mathf.Pow(2, difficulty - 1);
    }
}
