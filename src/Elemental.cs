/*
 * Elemental race kind whose vitality lives on the player manager. Reads and writes go through
 * playermanager.elementVitality, and setVitality also refreshes a bound subtext label. Each
 * second, endOfSecond scales vitality by the manager's decay factor. The current value is reported
 * as the skill boost.
 */
using UnityEngine;
using TMPro;

public class Elemental : abstractKind
{

    public float vitality;

    public float vitalityMax = 50;
    public float vitalityPowerup = 25;

    public TextMeshProUGUI subText;
    public static int[] vitalityBuffThresholds = {60,200,750};

    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Elemental";
        threshold = new int[]{3,6,9};
        
        xAmount = new float[]{2,3,4};

        base.Awake();
    }

    public override float getSkillBoostAmount(){
        return playermanager.elementVitality;
    }

    public float getVitality(){
        return playermanager.elementVitality;
    }
    public void increseVitality(float amount){
        setVitality(amount + playermanager.elementVitality);
    }
    /// <summary>
    /// Changes made through this class all pass here, so once needSubText has bound the label it
    /// shows the stored value.
    /// </summary>
    public void setVitality(float amount){ 
        playermanager.setElementVitality(amount);
        if(subText != null){
            subText.text = utils.floatToStr(playermanager.elementVitality,true,true,false,2);
        }
    }

    public override bool needSubText(TextMeshProUGUI subText){
        this.subText = subText;
        this.subText.text = "";
        return true;
    }


    public override void endOfSecond(){
        // With vitality 100 and a factor of 0.9, vitality becomes 90.
        setVitality(playermanager.elementVitality * playermanager.calculateElementVitalityDecayAmount());
    }
}
