/*
 * Holds the workshop upgrade items and loads their stat and price tables once from the upgrades
 * spreadsheet. The index order in upgradeItems is fixed and the getters rely on it: 0 attack, 1
 * attack speed, 2 health, 3 armor, 4 cash per wave, 5 soul per wave. initializeWS walks the rows
 * in sheet order, and each name row picks the item that the following Stat and Price rows fill.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using Excel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;




public class inGameWorkShop : MonoBehaviour
{
    public upgradeItem[] upgradeItems;
    public upgradeItem dumpingItem;
    /// <summary>
    /// Guards initializeWS so the tables load only once, even when called before Start.
    /// </summary>
    bool initialized = false;

    void Start()
    {
        initializeWS();
    }


    // Update is called once per frame
    void Update()
    {
    
    }

    public void onGameStart(){
        foreach(var i in upgradeItems){
            i.onGameStart();
        }
    }
    
    public float getUpgradedAttack(){
        // Converts a percent to a multiplier: a stat of 25 gives 1.25.
        return 1f + upgradeItems[0].getStat() / 100f;
    }
    public float getUpgradedAttackSpeed(){
        return 1f + upgradeItems[1].getStat() / 100f;
    }
    public float getUpgradedHealth(){
        return 1f + upgradeItems[2].getStat() / 100f;
    }
    public float getUpgradedArmor(){
        return 1f + upgradeItems[3].getStat() / 100f;
    }
    public void gainExtraLevel(int index,int level = 1){
        upgradeItems[index].gainExtraLevel(level);
    }
    public float getUpgradedCashPerWave(){
        // Returned as the raw stat, not as a multiplier.
        return upgradeItems[4].getStat();
    }
    public float getUpgradedSoulPerWave(){
        return upgradeItems[5].getStat();
    }


    public string dumpmode = "";
    /// <summary>
    /// Numbers collected from the current row; the list is replaced after each row.
    /// </summary>
    List<float> dumpArray = new List<float>();



    // Load from excel files.
    // There shouldn't be any heavy computation here.
    // All returned elements are strings.

    public List<List<string>> loadData(string fileName){
        using FileStream stream = File.Open("Assets/Datas/" + fileName, FileMode.Open, FileAccess.Read);
        using IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        // Only the first sheet of the workbook is used below.
        DataSet result = excelReader.AsDataSet();
        int columns = result.Tables[0].Columns.Count;
        int rows = result.Tables[0].Rows.Count;
        List<List<string>> loadedData = new List<List<string>>();
        // Row 0 is skipped as a header, so sheet row i lands at index i − 1.
        for(int i = 1;i < rows;i++){
            string data = null;
            loadedData.Add(new List<string>());
            for(int j = 0;j < columns;j++){
                data = result.Tables[0].Rows[i][j].ToString();
                // Empty cells are dropped, so later values shift left: a row of Stat, blank, 5
                // becomes Stat, 5.
                if (data != "")
                {
                    loadedData[i - 1].Add(data);
                }
            }
        }
       // The stream is closed here; it and the reader are also closed if reading throws.
       stream.Close();
       return loadedData;
    }

    public void initializeWS(){

        

        if(initialized){
            return;
        }
        initialized = true;

        // Rows are read through utils.loadData, not the local loadData.
        List<List<string>> rows = utils.loadData("upgrades.xlsx");

        foreach(var row in rows)
        {
            // A name row selects the target item and clears the mode, so its own cells are never
            // parsed.
            if(row.Count > 0 && row[0] == "Attack"){
                
                dumpingItem = upgradeItems[0];
                dumpmode = "";
            } else if(row.Count > 0 && row[0] == "Attack Speed") {
                dumpingItem = upgradeItems[1];
                dumpmode = "";
            }else if(row.Count > 0 && row[0] == "Health") {
                dumpingItem = upgradeItems[2];
                dumpmode = "";
            }else if(row.Count > 0 && row[0] == "Armor") {
                dumpingItem = upgradeItems[3];
                dumpmode = "";
            }else if(row.Count > 0 && row[0] == "CashPW") {
                dumpingItem = upgradeItems[4];
                dumpmode = "";
            }else if(row.Count > 0 && row[0] == "SoulPW") {
                dumpingItem = upgradeItems[5];
                dumpmode = "";
            }else{
                if(row.Count > 0 && (row[0] == "Stat" || row[0] == "Price")){
                    if(dumpingItem == null){
                        Debug.Log("error: why dumping item is null?");
                    } else {
                        dumpmode = row[0];
                    }
                } else {
                    // Any other row ends collection until a new Stat or Price row appears.
                    dumpmode = "";
                }
            }
            
            for(int j = 1;j < row.Count;j++){
                if(dumpmode != ""){
                    // Each cell after the label must parse as a float. Otherwise float.Parse
                    // throws and initialization stops with initialized already true.
                    dumpArray.Add(float.Parse(row[j]));
                }
            }
            // For example, after an Attack row, a row Stat, 5, 10, 15 calls setStat with {5,10,15}
            // on upgradeItems[0].
            if(dumpArray.Count != 0){
                if(dumpmode == "Price"){
                    dumpingItem.setPrice(dumpArray.ToArray());
                }
                if(dumpmode == "Stat"){
                    dumpingItem.setStat(dumpArray.ToArray());
                }
            }
            dumpArray = new List<float>();
        }
    }
}
