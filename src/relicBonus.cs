/*
 * A Bonus that carries a float per stat. Selecting it runs its optional action, passes the player
 * a copy made by utils.DeepCopy as a new relic, then notifies the pick.
 */
using System.Collections.Generic;
using UnityEngine;

public class relicBonus: Bonus
{
    public float[] statsBonus;

    public string stringRecord = "";

    public List<int> intRecords = new List<int>(); 

    public relicBonus() : base()
    {

    }

    public relicBonus(string id = "", float[] statsBonus = null, System.Action<playerManager, Bonus> action = null, float xAmount = 0, bool xAsQuantity = true, int tier = 0, string[] preRequisites = null) : base(id, action, xAmount, xAsQuantity, tier, preRequisites)
    {
        this.xAmount = xAmount;
        this.xAsQuantity = xAsQuantity;

        if (statsBonus == null)
        {
            // Without a supplied array the bonus holds six zero entries.
            this.statsBonus = new float[6];
        }
        else
        {
            this.statsBonus = statsBonus;
        }
    }

    public override void onSelected(playerManager player)
    {
        // The custom action runs before the relic is collected.
        onSelectedAction?.Invoke(player, this);

        player.collectNewRelic(utils.DeepCopy(this));

        player.onPickBonus();

    }

    public float getStatsBonus(int index)
    {
        return statsBonus[index];
    }
}
