/*
 * Bag icon for a spoil. setItem stores the data and draws its icon through the inherited holder.
 */
using UnityEngine;
using UnityEngine.UI;

public class spoilItem : backpackItem
{
    public bool interactable;
    public spoilData spoilData;
    public Sprite spoilItemImage;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void collect()
    {
    }
    public Sprite getSpoilSprite()
    {
        // The sprite is cached after the first load from Resources/spoilImages/<spoilID>; a failed
        // load stays null and is retried on the next call.
        if (spoilItemImage == null)
        {
            spoilItemImage = Resources.Load("spoilImages/" + spoilData.spoilID, typeof(Sprite)) as Sprite;
        }
        return spoilItemImage;
    }
    public override void setItem(spoilData data)
    {
        spoilData = data;
        resetItemInfo();
    }
    private void resetItemInfo()
    {
        holder.generateIcon(spoilData);

    }
}
