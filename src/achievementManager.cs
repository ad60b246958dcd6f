/*
 * Tracks finished achievements as bit flags inside an int array, one bit per mask position.
 */
using UnityEngine;

public class achievementManager {
	public int[] achievementRecords;
    public achievementManager(int[] records= null){
        if(records == null){
            achievementRecords = new int[1];
        }else{
            achievementRecords = records;
        }
    }
    public bool canFinishAchievement(int achievementMask,int index){
        // Tests bit achievementMask of the chosen record; mask 3 checks value 8, and a cleared bit
        // means the achievement can still be finished.
        if((achievementRecords[index] & (int)Mathf.Pow(2,achievementMask))==0){
            return true;
        }
        return false;
    }
}
