/*
 * Shows one selected upgrade node in a detail panel: its texts, level, buff value, image, upgrade
 * button state and prices. updateDisplay rebuilds all of this on each call. It first destroys the
 * price clones it made last time, then clones the soul price indicator once for each extra
 * currency whose price is non-zero. The node passed in is kept, so the upgrade button handler
 * upgradeSelectedNode acts on the node that was last shown.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

using TMPro;
public class nodeDisplayManager : displayManager
{
    public UnityEngine.UI.Image nodeImage;
    public TextMeshProUGUI nodeName;
    public TextMeshProUGUI nodeSimpleDes;
    public TextMeshProUGUI nodeFullDes;
    public TextMeshProUGUI nodeBuff;
    public TextMeshProUGUI nodeLevel;
    public Button UpgradeButton;
    public abstractNode selectedNode = null;
    public GameObject priceIndicator;
    public GameObject extraPriceIndicatorHolder;
    /// <summary>
    /// Clones of priceIndicator made by the last updateDisplay call; they are destroyed and the
    /// list is emptied at the start of the next call.
    /// </summary>
    public List<GameObject> extraPriceIndicators;
 
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

   


    // Update is called once per frame
    void Update()
    {
        
    }

    public override void updateDisplay(abstractNode node)
    {
        // Removing the old clones first keeps the prices of a previously shown node from piling up
        // under the holder.
        foreach(GameObject g in this.extraPriceIndicators)
        {
            Destroy(g.gameObject);
        }
        this.extraPriceIndicators.Clear();

        selectedNode = node;
        nodeName.text = node.nodeName;
        nodeSimpleDes.text = node.simple_des;
        nodeFullDes.text = node.full_des;
      
        // Shows, for example, "L 3 / 5" for level 3 of 5.
        nodeLevel.text = "L "+node.level.ToString()+" / " + node.maxLevel.ToString();
        // A boolean node shows only a red cross when buffAmount is 0 and a green check for any
        // other value.
        if (node.isBoolean)
        {
            //boolean buff
            if (node.buffAmount == 0)
            {
                nodeBuff.text = "<sprite=\"cross\" index=0 color=\"#FF0000\">";
            }
            else if (node.buffAmount != 0)
            {
                nodeBuff.text = "<sprite=\"check\" index=0 color=\"#00FF31\">";
            }
        }
        else
        {
            //only if a node is not boolean, does it has a buff amount
            if(node.buffAmount != -1)
            {
                
                nodeBuff.text = node.buffSign + utils.floatToStr(node.buffAmount,true,false,true,2);
                // Percentages are stored as fractions, so 0.25 with buffSign "+" becomes "+25%";
                // other amounts are shown as stored.
                if (node.isPercentage)
                {
                    nodeBuff.text = node.buffSign + utils.floatToStr(node.buffAmount * 100, true, true, true, 2);
                    nodeBuff.text += "%";
                        
                }
                else
                {
                    nodeBuff.text = node.buffSign + utils.floatToStr(node.buffAmount, true, false, true, 2);
                }
            }
            else
            {
                // A buffAmount of -1 means the node has no amount to show.
                nodeBuff.text = "";
            }
            
            
        }
        
        nodeImage.sprite = node.imageSprite.sprite;
        
       
        // The button's enabled state comes from the node's own canBeUpgraded check, separately
        // from the price colouring below.
        UpgradeButton.interactable = node.canBeUpgraded(); 

        // Below max level, the soul price is shown and extra currencies are added. At max level,
        // the price block is hidden and the button text switches to a third atlas entry.
        if (node.level < node.maxLevel)
        {
            // The template is activated before it is cloned because Instantiate copies its active
            // state, so the clones made below also appear.
            this.priceIndicator.SetActive(true);
            
            this.priceIndicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"soul\" index=0\">";
            this.priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(node.soulPrice,true,true,true,2);
            // Each price turns red when the player cannot afford that currency and white
            // otherwise; this only colours the text and does not gate the button.
            if (node.playerCanAffordSoul())
            {
                this.priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
            }
            else
            {
                this.priceIndicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
            }

            // Each non-zero mine price gets a clone of the soul price indicator under the extra
            // holder; index mineType maps to sprite "mine" plus mineType+1 and to
            // runic.qualityColorStrings[mineType], so minesPrice must not be longer than that
            // colour list.
            for(int mineType = 0; mineType < node.minesPrice.Length; mineType++)
            {
                if (node.minesPrice[mineType] != 0f)
                {
                    GameObject indicator = Instantiate(this.priceIndicator, this.extraPriceIndicatorHolder.transform);
                    indicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"mine"+(mineType+1).ToString()+"\" index=0 color=\"" + runic.qualityColorStrings[mineType] + "\">";
                    indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(node.minesPrice[mineType], true, true, true, 2);
                    this.extraPriceIndicators.Add(indicator);
                    if (node.playerCanAffordMine(mineType))
                    {
                        indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                    }
                    else
                    {
                        indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                    }

                }
            }

            // Time flask and enemy shard prices follow the same clone-and-colour pattern as the
            // mine prices, and each is added only when it is non-zero.
            if (node.timeFlaskPrice != 0)
            {
                GameObject indicator = Instantiate(this.priceIndicator, this.extraPriceIndicatorHolder.transform);
                indicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"timeFlask\" index=0>";
                indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(node.timeFlaskPrice, true, true, true, 2);
                this.extraPriceIndicators.Add(indicator);
                if (node.playerCanAffordFlask())
                {
                    indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                }
                else
                {
                    indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                }
            }

            if (node.enemyShardPrice != 0)
            {
                GameObject indicator = Instantiate(this.priceIndicator, this.extraPriceIndicatorHolder.transform);
                indicator.transform.Find("PriceIcon").GetComponent<TextMeshProUGUI>().text = "<sprite=\"enemyShards\" index=0>";
                indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().text = utils.floatToStr(node.enemyShardPrice, true, true, true, 2);
                this.extraPriceIndicators.Add(indicator);
                if (node.playerCanAffordShard())
                {
                    indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.white;
                }
                else
                {
                    indicator.transform.Find("Price").GetComponent<TextMeshProUGUI>().color = Color.red;
                }
            }

            // The button label picks one of two UI atlas entries, depending on
            // node.unlocked(false).
            if (node.unlocked(false))
            {
                     this.UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = runicsAtlas.UITextAtlas[71];
            }
            else
            {
                this.UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text = runicsAtlas.UITextAtlas[70];
            }
        }
        else
        {
           
            this.priceIndicator.SetActive(false);
            this.UpgradeButton.transform.Find("UpgradeText").GetComponent<TextMeshProUGUI>().text =runicsAtlas.UITextAtlas[72];
        }

       
    }

    /// <summary>
    /// Upgrade button handler. It logs and does nothing when no node has been shown yet; otherwise
    /// it upgrades the node from the last updateDisplay call.
    /// </summary>
    public void upgradeSelectedNode()
    {


        if(this.selectedNode == null)
        {
            Debug.Log("Error: why selected node is null?");
            return;
        }
        this.selectedNode.upgrade();
    }
}
