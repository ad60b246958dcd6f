/*
 * Base for race and class kinds: a kind counts its members, turns the count into a level through
 * threshold, and exposes virtual hooks whose defaults leave stats, damage and chances unchanged.
 * Subclasses set their tables in their own Awake and then call base.Awake. That call snapshots
 * xAmount and yAmount as base values and links the player manager, text atlas, sprite and the
 * tech-tree node named by kindID. After incrementCount calls, calculateKindLevel sets kindLevel
 * and rebuilds the tables as base plus node bonus. Level n reads table entry n − 1.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class abstractKind : ScriptableObject, visible, System.IComparable<abstractKind>
{
    /// <summary>
    /// Per-level values read at index kindLevel − 1; addBonusToXY rebuilds them from the base
    /// arrays.
    /// </summary>
    public float[] xAmount = new float[3];
    public float[] yAmount = new float[3];
    public float[] baseXAmount = new float[3];
    public float[] baseYAmount = new float[3];
    public int kindLevel;
    /// <summary>
    /// Member count, raised only through incrementCount and turned into kindLevel by
    /// calculateKindLevel.
    /// </summary>
    protected int Count;


    public Sprite kindImage;
    public string kindName;
    public string kindID;
    public string simpleDescription;
    public string fullDescription;
    
    public int[] threshold = {3, 6, 9};
    public kindType kindtype;
    
    public runicsAtlas atlas;
    public playerManager playermanager;
    /// <summary>
    /// Tech-tree node whose X and Y amounts are added to every level's values; it stays null when
    /// the tree has no child named kindID.
    /// </summary>
    public subRootNode relatedKindNode;
    public HashSet<string> uniqueRunicIDs = new HashSet<string>();

    public AbilityBonusData abilityBonusData;

    public virtual GameObject getIcon(Vector3 targetPosition,Transform parent){
        GameObject icon = Instantiate(Resources.Load("UIResources/icon") as GameObject, parent);
        // Together, the two steps scale x and y by 8/7.5, about 1.067, and set z to 1.
        icon.transform.localScale = new Vector3(icon.transform.localScale.x * 8,icon.transform.localScale.y * 8,icon.transform.localScale.z);
        icon.transform.localScale = new Vector3(icon.transform.localScale.x / 7.5f,icon.transform.localScale.y / 7.5f,1);
        icon.GetComponent<iconManager>().setIconInfo(this);
        return icon;
    }


    
    
    protected void Awake()
    {
        // The snapshot holds the values before any node bonus. Table values a subclass sets after
        // this call would be overwritten by addBonusToXY.
        baseXAmount = (float[])xAmount.Clone();
        baseYAmount = (float[])yAmount.Clone();

        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        // Without the atlas, the kind keeps no name, description, sprite or node.
        if(atlas == null){
            gameManager.authorizePrint("atlas is null.");
            return;
        }
        // kindID must be a key of kindsTextAtlas.
        description kindText = (description)atlas.kindsTextAtlas[kindID];

        kindName = kindText.name;
        simpleDescription = kindText.simple_description;
        

        if(kindtype == kindType.classKind){ 
            kindImage = Resources.Load("kinds/Classes/" + kindID,typeof(Sprite )) as Sprite;
        }else{ 
           kindImage = Resources.Load("kinds/Races/" + kindID,typeof(Sprite )) as Sprite;
        }

        if(playermanager.ownedTechTree.gameObject.transform.Find(kindID) != null){
            GameObject related = playermanager.ownedTechTree.gameObject.transform.Find(kindID).gameObject;
            relatedKindNode = related.GetComponent<subRootNode>();
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public abstractKind makecopy(){
        return utils.DeepCopy<abstractKind>(this);
    }
    
    
    

    public virtual float calculateOverhealAmount(float multipler){
        return multipler;
    }
    public virtual float getStatsBonus(int statIndex){
        return 0;
    }
    public virtual float getStatsMult(int statIndex){
        return 1f;
    }
    public virtual System.Tuple<float[], string[]> calcSpecialAttackChance(float [] specialAttackChance){
        string [] labels = {""};
        return new System.Tuple<float[], string[]>(specialAttackChance, labels);
    }
    public virtual System.Tuple<float[], string[]> calcSpecialAttackFactor(float [] specialAttackFactor){
        string [] labels = {""};
        return new System.Tuple<float[], string[]>(specialAttackFactor,labels);
    }
    public virtual void calculateKindLevel(){
        int i;
        // This counts thresholds met, in order. With {3,6,8}, a count of 7 passes 3 and 6, stops
        // at 8 and gives level 2. A count of 0 gives 0, and 8 or more gives 3.
        for(i = 0; i < threshold.Length; i++){
            if(Count < threshold[i]){
                break;
            }
        }
        kindLevel = i;
        // The tables are rebuilt on every level calculation, so node bonuses follow the current
        // tree.
        addBonusToXY();
    }
    public void addBonusToXY(){
        for(int i = 0;i < baseXAmount.Length;i++){

            // Each pass starts from the base value, so repeated calls never stack the node bonus.
            xAmount[i] = baseXAmount[i];

            
            if(relatedKindNode != null){
                xAmount[i] += relatedKindNode.getXAmount();
            }    
        }



        for(int i = 0;i < baseYAmount.Length;i++){
            yAmount[i] = baseYAmount[i];
            float nodeBonus = 0;
            
            if(relatedKindNode != null){
                nodeBonus += relatedKindNode.getYAmount();
            }
            yAmount[i] += nodeBonus;            
        }
    }
    public virtual float getSkillBoostAmount(){
        return 0;
    }
    public virtual void onDamageDealt(float amount, runic dealer = null, Enemy taker = null, bool isCritical = false){
    }
    public virtual void onAttackDealt(runic dealer = null){
        
    }
    public virtual void onDamageTaken(float amount){
    
    }
    public virtual float calculateDamageTaken(float amount){
        return amount;
    }
    
    
    public virtual void onTakeDown(bool isBoss){

    }

    public void incrementCount(){
        Count += 1;
    }
    public int getCount(){
        return Count;
    }
    /// <summary>
    /// The !X! and !Y! tokens are matched with their surrounding spaces, so the description text
    /// has to keep those spaces; the spaces are put back around the values.
    /// </summary>
    public string parseDescription(){
        // !Y=LV! reads baseYAmount, so it shows values without the node bonus. Each list
        // highlights the current level's entry.
        return simpleDescription.Replace("!AMOUNT!", getKindThresholdString(true)).Replace(" !X! ", " " + parseArray(xAmount,kindLevel,xDescriptionMult) + " ")
            .Replace(" !Y! ", " " + parseArray(yAmount,kindLevel,yDescriptionMult) + " ")
            .Replace(" !Y=LV! ", " " + parseArray(baseYAmount,kindLevel,yDescriptionMult) + " ");
    }
    /// <summary>
    /// These scales apply only to displayed values; 100 shows 0.25 as 25.
    /// </summary>
    public float xDescriptionMult = 1;
    public float yDescriptionMult = 1;
    public virtual string getKindThresholdString(bool addHighlight = false){
        string temp = "";
        for(int i = 0;i < threshold.Length;i++){
            if(i != 0){
                temp += "/";
            }
            // With {3,6,8} at level 2 and highlighting on, this gives 3/6/8 with the 6 wrapped in
            // a red color tag. Level 0 highlights nothing.
            if(addHighlight && i == kindLevel - 1){
                temp += "<color=#ff0000>";
            }
            temp += threshold[i].ToString();
            if(addHighlight && i == kindLevel - 1){
                temp += "</color>";
            }
        }
        return temp;
    }
    public string parseArray(float[] arr,int level = 0, float mult = 1){
        string temp = "";
        for(int i = 0;i < arr.Length;i++){
            if(i != 0){
                temp += "/";
            }
            // For example, {0.25,0.35,0.5} at level 1 with mult 100 gives 25, 35 and 50 joined by
            // slashes, with the 25 in red.
            if(i == level - 1){
                temp += "<color=#ff0000>";
            }
            temp += utils.floatToStr(arr[i] * mult,false,false,false,2);
            if(i == level - 1){
                temp += "</color>";
            }
        }
        return temp;
    }
    public virtual AbilityBonusData getCorrespondingAbilityData(){
        return null;
    }


    public virtual float[] calcGlobalStatsBonus(float[] stats){
        return stats;
    }
    public virtual float[] calcGlobalStatsMult(float[] stats){
        return stats;
    }

    public virtual bool needSubText(TextMeshProUGUI subText){
        return false;
    }

    public virtual void endOfSecond(){
        
    }

    public virtual float getHaste(){
        return 0;
    }

    public virtual bool activated(){
        // By default a kind is active from its first threshold on.
        return kindLevel >= 1;
    }

    /// <summary>
    /// Sorts in descending order: active kinds first, then larger count, then higher level, then
    /// kindID in reverse string order.
    /// </summary>
    public int CompareTo(abstractKind other){
           if(activated() != other.activated()){
               return -activated().CompareTo(other.activated());
           }
            

           
           if(this.getCount() != other.getCount()){
               return -this.getCount().CompareTo(other.getCount());
           }

           if(this.kindLevel != other.kindLevel){
               return -this.kindLevel.CompareTo(other.kindLevel);
           }
            return -this.kindID.CompareTo(other.kindID);
    }

    public virtual bool canMergeBy2(runic r){
        return false;
    }

    public virtual void onCastedSkill(runic r){

    }
}
