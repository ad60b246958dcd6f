/*
 * A Bonus that gives copies of a runic. onSelected adds xAmount copies of runicGiven to the
 * player's deck. When reqRandom is set, randomDecide draws a tier from the player's drawChance,
 * picks a random runic of that tier at star 2 and rebuilds the text. resetDescription fills name
 * and star placeholders, and the image and frame are loaded by runicID and star.
 */
using UnityEngine;

public class runicBonus: Bonus
{
    /// <summary>
    /// May be null until supplied or randomly decided; resetDescription returns early while it is
    /// null.
    /// </summary>
    public runicData runicGiven;
    public runicsAtlas theAtlas;

    public playerManager player;
    public bool reqRandom;
    public runicBonus(string id = "", runicData rd = null, runicsAtlas theAtlas = null, float xAmount = 1,
        System.Action<playerManager, Bonus> action = null, 
        bool xAsQuantity = true,
        int tier = 0,
        bool reqRandom = false) : base()
    {
        runicGiven = rd;
        this.theAtlas = theAtlas;
        this.id = id;
        onSelectedAction = action;
        this.xAmount = xAmount;
        this.xAsQuantity = xAsQuantity;
        this.tier = tier;

        // Runs before reqRandom is assigned; it reads only id, theAtlas and runicGiven.
        resetDescription();

        this.reqRandom = reqRandom;

        if(runicGiven != null)
        {
            // Keeps otherCompareable in step with runicGiven, as randomDecide does.
            otherCompareable = runicGiven.runicID;
        }
    }

    public override void onSelected(playerManager player)
    {
        // The cast truncates, so xAmount 2.7 adds 2 copies.
        player.addRunicToDeck(runicGiven, (int)xAmount);
        player.onPickBonus();

    }

    public override void randomDecide()
    {
        // decides random card
        if (reqRandom)
        {
            int drawValue = Random.Range(0, 100);
            // in case some bonus gets inited before playerManager
            if(player == null)
            {
                player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
            }
            // A 0–99 draw is mapped to a tier; tiers 1 to 5 index runicLibraryByTier at tier - 1,
            // so tier 3 reads list 2.
            int tier = utils.decideTier(drawValue, player.drawChance);
            if (tier > 5)
            {
                Debug.LogError("error: has tier > 5");
                return;
            }
            int tierSize = theAtlas.runicLibraryByTier[tier - 1].Count;
            // The integer Random.Range excludes the upper bound, giving 0 to tierSize - 1.
            int index = Random.Range(0, tierSize);
            runicData result = utils.DeepCopy(theAtlas.runicLibraryByTier[tier - 1][index]);
            result.star = 2;
            runicGiven = result;
            otherCompareable = runicGiven.runicID;

            resetDescription();
        }
    }
    public override void resetDescription()
    {
        string name = ((description)runicsAtlas.cardsTextAtlas[id]).name;
        string descriptionText = ((description)runicsAtlas.cardsTextAtlas[id]).simple_description;
        description runicDescription;
        if (runicGiven != null)
        {
            runicDescription = (description)theAtlas.runicTextAtlas[runicGiven.runicID];
        }
        else
        {
            // bonusDescription keeps its previous value when there is no runic.
            return;
        }
        
        // if after binding with runic, name&description of the bonus will also change
        if (name.Contains("!RUNICNAME!"))
        {
            name = name.Replace("!RUNICNAME!", runicDescription.name);
        }

        if (descriptionText.Contains("!STAR!"))
        {
            string starString = "";
            for (int i = 0; i < runicGiven.star; i++)
            {
                // Example: star 2 repeats runic.starString twice.
                starString += runic.starString;
            }
            descriptionText = descriptionText.Replace("!STAR!", starString);
        }

        if (descriptionText.Contains("!RUNICNAME!"))
        {
            descriptionText = descriptionText.Replace("!RUNICNAME!", runicDescription.name);
        }
        // Both the simple and the full description get the same filled text.
        bonusDescription = new description("", name, descriptionText, descriptionText, "");
    }
    public override Sprite getBonusImage()
    {
        return Resources.Load("runicResources/" + runicGiven.runicID, typeof(Sprite)) as Sprite;
    }
    public override Sprite getBonusAdditionalImage()
    {
        Sprite frame;
        // Stars above 4 reuse frame 4; star 3 loads "runicFrames/3".
        if (runicGiven.star <= 4)
        {
            frame = Resources.Load("runicFrames/" + runicGiven.star.ToString(), typeof(Sprite)) as Sprite;
        }
        else 
        {
            frame = Resources.Load("runicFrames/4", typeof(Sprite)) as Sprite;
        }
        return frame;
    }
    public override void specialAppliesOnResetInfo(abstractBonusCard bc)
    {
        if (runicGiven != null)
        {
            // Tint follows the runic's tier, so tier 1 reads qualityColors[0].
            bc.additionalImage.color = runic.qualityColors[runicGiven.tier - 1];
        }
        else
        {
            gameManager.authorizePrint("error: runic Given is null");
        }
        // abstractBonusCard.resetItemInfo calls this just before it instantiates
        // targetHoveredFrame, so this prefab becomes the hover frame.
        bc.targetHoveredFrame = Resources.Load("UIResources/displays/RunicsDisplay") as GameObject;
    }

}
