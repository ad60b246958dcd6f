/*
 * Central tech-tree registry. It shows or hides the node detail panel on selection and runs each
 * stat query through every node in allNodes in list order, each node receiving the previous node's
 * result. It also reads unlock flags from designated nodes and converts all node levels to and
 * from an int array.
 */
using System.Collections.Generic;
using UnityEngine;

public class techtreeManager : MonoBehaviour
{

    public playerManager player;

    /// <summary>
    /// Order matters here. Index i matches index i of the arrays built by toIntArr and read by
    /// setByIntArr, and the chained calculations run in this order.
    /// </summary>
    public List<abstractNode> allNodes = new List<abstractNode>();
    public abstractNode runeUnlockedNode;
    public abstractNode timeFlaskUnlockedNode;
    public abstractNode shardsUnlockedNode;
    public GameObject techTreeDisplay;
    public abstractNode selectedNode;
    public abstractNode hastePerKindNode;
    public abstractNode worldStarNode;
    // Start is called before the first frame update
    public void Start()
    {
        techTreeDisplay.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void selectNode(abstractNode node)
    {
        techTreeDisplay.SetActive(true);
        techTreeDisplay.GetComponent<nodeDisplayManager>().updateDisplay(node);
        selectedNode = node;
    }

    public void unSelectNode(abstractNode node)
    {
        // Only the current selection closes the panel, so unselecting some other node leaves it
        // open.
        if (selectedNode != null && selectedNode.Equals(node))
        {
            techTreeDisplay.SetActive(false);
            selectedNode = null;
        }
    }

    public float calculateStartingCash(float startingCash)
    {
        foreach (abstractNode d in allNodes)
        {
            // Each node receives the running total from the node before it, so the starting value
            // passes through the whole list.
            startingCash = d.calculateStartingCash(startingCash);
        }
        return startingCash;
    }
    public float[] calcBonusStats(float[] bonusStats)
    {
        foreach (abstractNode d in allNodes)
        {
            // Node overrides shown here change the array in place and return it, so all of them
            // add into one array.
            bonusStats = d.calcBonusStats(bonusStats);
        }
        return bonusStats;
    }
    public float[] calcStatsMult(float[] statsMult)
    {
        foreach (abstractNode d in allNodes)
        {
            statsMult = d.calcStatsMult(statsMult);
        }
        return statsMult;
    }
    public float getHastePerKind()
    {
        // Reads the assigned node directly, so the field must be set.
        return hastePerKindNode.buffAmount;
    }

    public int[] toIntArr()
    {
        int[] levels = new int[allNodes.Count];
        for(int i = 0; i < levels.Length; i++)
        {
            // Group nodes answer with their children's levels packed into one int.
            levels[i] = allNodes[i].getLevel(true);
        }
        return levels;
    }
    
    public void setByIntArr(int[] levels)
    {
        if(levels == null)
        {
            // A null save is treated as empty, leaving every node unchanged.
            levels = new int[0];
        }
        // Only the overlap is applied: extra saved entries are ignored, and nodes past the end of
        // the array are not touched.
        for(int i = 0; i < Mathf.Min(levels.Length, allNodes.Count); i++)
        {
            allNodes[i].increaseLevelTo(levels[i]);
        }
    }


    public int getPlayerMiningAbility()
    {
        int res = 1;
        foreach(abstractNode node in allNodes)
        {
            // The highest value wins, and the result never drops below 1 even if every node
            // reports less.
            res = Mathf.Max(res, node.getMiningAbility());
        }
        return res;
    }

    public float getPlayerMiningEfficiency()
    {
        // Starts at 1, and each node transforms the running value in turn.
        float res = 1;
        foreach(abstractNode node in allNodes)
        {
            res = node.calculateMiningEfficiency(res);
        }
        
        return res;
    }

    public float calcSpoilDropRate(float rate)
    {
        foreach (abstractNode node in allNodes)
        {
            rate = node.calculateSpoilsRate(rate);
        }
        return rate;
    }

    public int calcSpoilLevel(int level)
    {
        foreach (abstractNode node in allNodes)
        {
            level = node.calculateSpoilsLevel(level);
        }
        return level;
    }
    public float calcRunicUpgradeHaste(float haste)
    {
        foreach (abstractNode node in allNodes)
        {
            haste = node.calculateRunicUpgradeHaste(haste);
        }
        return haste;
    }

    public float calcReadAbility(float readAbility)
    {
        foreach(abstractNode node in allNodes)
        {
            readAbility = node.calcReadAbility(readAbility);
        }
        return readAbility;
    }

    public float calcSoulMult(float mult)
    {
        foreach(abstractNode node in allNodes)
        {
            mult = node.calcSoulMult(mult);
        }
        return mult;
    }

    public int getExtraSlots()
    {
        int res = 0;
        foreach (abstractNode node in allNodes)
        {
            // Summed across all nodes; world, for one, returns its buffAmount truncated to int.
            res += node.getExtraSlots();
        }
        return res;
    }

    public int getNumOfSpecRowsBonus()
    {
        int res = 0;
        foreach (abstractNode node in allNodes)
        {
            res += node.getSpecRowsBonus();
        }
        return res;
    }

    public int calcRuneLevelBase(int runeLevelBase)
    {
        int res = runeLevelBase;
        foreach (abstractNode node in allNodes)
        {
            res = node.calcRuneLevelBase(res);
        }
        return res;
    }
    public float calcTickspeed(float speed)
    {
        foreach(abstractNode node in allNodes)
        {
            speed = node.calcTickSpeed(speed);
        }
        return speed;
    }

    public bool runeUnlocked()
    {
        // A node counts as unlocked once its buffAmount is non-zero.
        return runeUnlockedNode.buffAmount != 0;
    }
    public bool shardsUnlocked()
    {
        return shardsUnlockedNode.buffAmount != 0;
    }

    public bool timeFlaskUnlocked()
    {
        return timeFlaskUnlockedNode.buffAmount != 0;
    }

    public int getWorldStar()
    {
        // The cast truncates any fractional part toward zero.
        return (int)worldStarNode.buffAmount;
    }
}
