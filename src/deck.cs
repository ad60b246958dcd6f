/*
 * Keeps a pile of runic cards as a count for each id and star level, and draws copies from it.
 * RunicDataKey gives value equality and hashing, so two keys built from the same id and star reach
 * the same dictionary entry. The constructor finds the runicsAtlas on the scene object named
 * atlasManager. drawCard deep-copies the atlas entry for a random key and sets the key's star on
 * that copy.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class RunicDataKey : System.IEquatable<RunicDataKey>
{
    public string runicID { get; }
    public int runicStar { get; }

    public RunicDataKey(string id, int star)
    {
        runicID = id;
        runicStar = star;
    }

    public bool Equals(RunicDataKey other)
    {
        if (other == null) return false;
        if (!runicID.Equals(other.runicID)) return false;
        return runicStar.Equals(other.runicStar);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as RunicDataKey);
    }

    public override int GetHashCode()
    {
        // Needs a non-null runicID. Equal keys give equal hashes: id hash times 31 plus the star.
        return runicID.GetHashCode() * 31 + runicStar.GetHashCode();
    }
}

public class deck
{
    public Dictionary<RunicDataKey, int> deckPile = new Dictionary<RunicDataKey, int>();

    public runicsAtlas theAtlas;

    public deck() : this(new Dictionary<RunicDataKey, int>())
    {
    }
    public deck(Dictionary<RunicDataKey, int> deckPile)
    {
        this.deckPile = deckPile;
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
    }

    /// <summary>
    /// Stores the given dictionary itself, not a copy, so later changes made through this deck also
    /// show in the caller's dictionary.
    /// </summary>
    public void resetDeck(System.Collections.Generic.Dictionary<RunicDataKey, int> deckPile)
    {
        this.deckPile = deckPile;
    }

    public void clearDeck()
    {
        deckPile = new Dictionary<RunicDataKey, int>();
    }

    public void gainOrLostCard(runicData r, int shiftAmount)
    {
        gainOrLostCard(r.runicID,r.star,shiftAmount);
    }
    public void gainOrLostCard(string runicID,int star, int shiftAmount)
    {
        RunicDataKey key = new RunicDataKey(runicID, star);
        if (deckPile.ContainsKey(key))
        {
            // Counts never go below zero: 2 cards shifted by -5 leave 0, and the key stays in the
            // pile with count 0.
            deckPile[key] = Mathf.Max(deckPile[key] + shiftAmount, 0);
        }
        else
        {
            // A zero shift on an unknown key also takes the error branch and adds nothing.
            if (shiftAmount>0)
            {
                deckPile.Add(key, shiftAmount);
            }
            else
            {
                Debug.LogError("error: trying to add negative cards");
            }

        }
    }

    public runicData drawCard()
    {
        RunicDataKey key = utils.GetRandomElement<RunicDataKey>(deckPile);
        // The deep copy keeps the atlas entry unchanged when the star is overwritten below.
        // Drawing leaves the pile's counts as they were.
        runicData r = utils.DeepCopy(theAtlas.getRunicDataByID(key.runicID));
        r.star = key.runicStar;
        return r;
    }
}
