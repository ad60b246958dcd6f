/*
 * Button for a pending loot drop: it shows a label with the remaining count and is clickable only
 * while no bonuses await selection. Collecting asks the gameManager for bonuses of its type and
 * decrements the count.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class bonusLoot : MonoBehaviour
{
    public lootType type;
    public int lootAmount;
    public TextMeshProUGUI lootText;

    public gameManager gamemanager;
    // Start is called before the first frame update
    void Awake()
    {
        if (gamemanager == null)
        {
            gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Re-evaluated every frame, so the button unlocks as soon as the bonus list empties.
        gameObject.GetComponent<Button>().interactable = gamemanager.avaliableBonuses.Count == 0;
    }

    public void updateInfo(int lootAmount, lootType type)
    {
        this.lootAmount = lootAmount;
        this.type = type;
        if (this.type == lootType.regular)
        {
            // Label text comes from an atlas entry chosen by type; other lootType values leave the
            // text unchanged.
            lootText.text = runicsAtlas.UITextAtlas[27] + "(" + this.lootAmount.ToString() + ")";
        }
        else if (this.type == lootType.boss)
        {
            lootText.text = runicsAtlas.UITextAtlas[28] + "(" + this.lootAmount.ToString() + ")";
        }
    }

    public void onCollected()
    {
        gamemanager.initializeBonus(type);
        lootAmount--;
    }
}
