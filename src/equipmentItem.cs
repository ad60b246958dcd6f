using UnityEngine;
using UnityEngine.UI;


public class equipmentItem : backpackItem
{
    public equipmentData itemInfo;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void setItem(equipmentData item){
        this.itemInfo = item;
        resetItemInfo();
    }



    /// <summary>
    /// This method is not marked override, so a call through a backpackItem reference runs the
    /// empty base version instead.
    /// </summary>
    void resetItemInfo(){
        holder.generateIcon(itemInfo);
    }
}
