/*
 * A grid that sells whatever is dropped on it. After the base grid accepts the object, its sell
 * price is credited to the player, the object is removed, and a floating green "$" amount rises
 * from the grid. Runics are also taken off the player's owned list.
 */
using System.Collections.Generic;
using UnityEngine;

public class sellGrid : baseGrid
{
    public GameObject damageText;

    void Start()
    {
        base.Start();
    }

    public override void acceptObject(placeableObject po)
    {
        base.acceptObject(po);
        sellObject(po);
    }

    public void sellObject(placeableObject po)
    {
        float sellPrice = po.calculateSellPrice();
        playermanager.getCash(sellPrice);
        po.remove();
        // "N0" rounds to whole units with group separators in the current culture, so 1234.6 shows
        // as 1,235 under a comma-grouping culture.
        generateAnimatedText("$ ", sellPrice.ToString("N0"),"", Color.green, 1);
        if (po is runic)
        {
            playermanager.ownedRunics.Remove(po);
        }
    }

    public void generateAnimatedText(string prefix, string content, string postfix, Color color,float stayTime)
    {
        damageText.GetComponent<animatedText>().setDisplayValue(prefix, content,postfix, color);
        GameObject floatingText = Instantiate(damageText, transform.position + new Vector3(0, 3, 0), Quaternion.identity, transform);
        floatingText.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        floatingText.GetComponent<animatedText>().movingUp(stayTime);
    }
}
