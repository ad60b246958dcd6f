using UnityEngine;
using UnityEngine.UI;

public class runicItem : backpackItem
{
    public runicData itemInfo;

    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void setItem(runicData item){
        this.itemInfo = item;
        resetItemInfo();
    }

    public override void resetItemInfo(){
        holder.generateIcon(itemInfo);
    }
}
