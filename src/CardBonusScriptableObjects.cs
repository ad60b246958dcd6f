/*
 * Defines a selectable card: its id keys its text in runicsAtlas.cardsTextAtlas and its sprites
 * under Resources "cardImages/". Selecting it runs a stored delegate and then tells the player a
 * bonus was picked, and CompareTo fixes a tier-then-id order. CardPackbonus reuses that shell for
 * card packs, where selection unlocks a card number instead, and it can carry a specialBonusItems.
 * specialBonusItems bundles effects that combine with +: counts are added, multipliers multiplied
 * and flags OR-ed, so an instance built with all defaults leaves the other side unchanged.
 */
using System;
using UnityEngine;

public class Bonus : visible, IComparable<Bonus>
{
	public string id = ""; //the id of the card, used for loading corresponding text
	public string otherCompareable = "";
	public float xAmount;
	public Action<playerManager, Bonus> onSelectedAction;
	public bool xAsQuantity;
	public description bonusDescription;
	public int tier;
	public string[] preRequisite; //what relics does it need to pick in order to unlock the card
	public playerManager player; //the player; used for prerequisites
	/// <summary>
	/// The description is resolved here, so id must already name an entry in cardsTextAtlas. The
	/// player field has no initializer, so every construction looks up the scene object named
	/// "implicitPlayer", which must carry a playerManager.
	/// </summary>
	public Bonus(string id = "", Action<playerManager, Bonus> action = null, float xAmount = 0, bool xAsQuantity = true, int tier = 0, string[] preRequisites = null)
	{
		this.id = id;
		onSelectedAction = action;
		this.xAmount = xAmount;
		this.xAsQuantity = xAsQuantity;
		this.tier = tier;
		this.preRequisite = preRequisites;
		resetDescription();
		if (player == null)
		{
			player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
		}
	}
	public void SetOnSelectedAction(Action<playerManager, Bonus> action) //used when modifying existing blessing(card)
	{
		onSelectedAction = action;
	}
	/// <summary>
	/// The delegate is optional, but player.onPickBonus runs after it either way.
	/// </summary>
	public virtual void onSelected(playerManager player)
	{
		onSelectedAction?.Invoke(player, this);
		player.onPickBonus();
	}
	public virtual void resetDescription()
	{
		// The cast requires the atlas entry for id to be a description; call this again whenever
		// id changes.
		bonusDescription = (description)runicsAtlas.cardsTextAtlas[id];
	}
	public virtual Sprite getBonusImage()
	{
		// Resources.Load gives null when no sprite exists at the path, so callers can receive
		// null.
		return (Resources.Load("cardImages/" + id, typeof(Sprite)) as Sprite);
	}
	public virtual Sprite getBonusAdditionalImage()
	{
		// Same lookup with a suffix; for example, id "c3" loads "cardImages/c3_additional".
		return (Resources.Load("cardImages/" + id+ "_additional", typeof(Sprite)) as Sprite);
	}
	public virtual void specialAppliesOnResetInfo(abstractBonusCard bc)
	{

	}
	public virtual void randomDecide()
	{

	}
	/// <summary>
	/// A null list means no requirement, and an empty array also passes. Otherwise every listed
	/// relic must be held, and the first one missing returns false.
	/// </summary>
	public virtual bool hasPrerequisites()
	{
		if (preRequisite == null)
		{
			return true;
		}
		if (player == null)
		{
			player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
		}
		foreach (string s in preRequisite)
		{
			if (!player.hasRelic(s))
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// returns a icon (on recording page for example)
	/// </summary>
	/// <param name="targetPosition">the position in the world</param>
	/// <param name="parent">the parent transform of the icon</param>
	/// <returns></returns>
	public GameObject getIcon(Vector3 targetPosition,Transform parent)
	{ //also used in reading, where cards are only instantiated as needed
	  //icon is just more generic option
		GameObject icon = gameManager.authorizeInstantiate(Resources.Load("UIResources/icon") as GameObject, targetPosition, Quaternion.identity, parent); //more generic icon
		// The icon gets this bonus so it can show the card's own info.
		icon.GetComponent<iconManager>().setIconInfo(this);
		return icon;

	}
	/// <summary>
	/// Orders by tier, then by id string; for example, tier 1 "b" sorts before tier 2 "a". other
	/// must not be null.
	/// </summary>
	public int CompareTo(Bonus other)//used in sorting, so that the order is fixed throughout the program
	{
		if (this.tier != other.tier) //first tier
		{
			return this.tier.CompareTo(other.tier); //lower tier comes first (i.e. closer in position to tier 1 or id1)
		}
		return this.id.CompareTo(other.id); //whichever bonus with lower id wins
	}
}
public class CardPackbonus : Bonus
{
	public int cardNumber;
	public Func<Bonus, int> getUnlockedTier6;
	public string buffedAbility;
	public int abilityBuffType;
	public specialBonusItems specialBonusesItems;
	/// <summary>
	/// The base constructor runs with an empty id; the real id is assigned afterwards, and
	/// resetDescription runs again so the description matches it.
	/// </summary>
	public CardPackbonus(string id = "", Func<Bonus, int> getTier6 = null, string buffedAbility = "", int abilityBuffType = -1, int cardNumber = 0, specialBonusItems specialbonusitems = null) : base("", null)
	{
		this.id = id;
		this.getUnlockedTier6 = getTier6;
		this.buffedAbility = buffedAbility;
		this.abilityBuffType = abilityBuffType;
		this.cardNumber = cardNumber;
		this.specialBonusesItems = specialbonusitems;
		resetDescription();
	}
	public override void	onSelected(playerManager player)
	{
		// Does not call the base, so no delegate runs and player.onPickBonus is not called for
		// packs.
		player.unlockBonusCard(cardNumber);
	}
	public int getUnlockedTierSix()
	{
		// -1 signals that no tier-six function was supplied.
		if (getUnlockedTier6 == null)
		{
			return -1;
		}
		return getUnlockedTier6.Invoke(this);
	}
	public string getBuffedAbility()
	{
		return buffedAbility;
	}
	public int getAbilityBuffType() //-1 for health buff, 0 for power bonus, 1 for range bonus, 2 for attackspeed, 3 for critchance
	{
		return abilityBuffType;
	}


}
public class specialBonusItems
{
	public float extraMana;
	public float extraMiningEfficiency;
	public float readingLimitMult;
	public float extraRunicXP;
	public bool unlockedEnhanceRunic;
	public bool unlockedQueryPurchase;
	public bool unlockedMapSelect;
	public int extraSpecRows;
	public float soulMult;
	public int startingBonuses;
	/// <summary>
	/// Six stat multipliers, defaulting to 1 each.
	/// </summary>
	public float[] statsMult;
	public bool unlockedPlanB;
	public int extraMarks;
	public int expandPopulation;

	public specialBonusItems(float extraMana = 0, float extraMiningEfficiency = 0, float readingLimitMult = 1, float extraRunicXP = 0, bool unlockedEnhanceRunic = false, bool unlockedQueryPurchase = false, bool unlockedMapSelect = false, int extraSpecRows = 0, float soulMult = 1, int startingBonuses = 0, bool unlockedPlanB = false
		, int extraMarks = 0, int expandPopulation = 0, float[] statsMult = null)
	{
		// A null argument becomes six ones, so statsMult is never null after construction.
		if (statsMult == null)
		{
			this.statsMult = new float[] { 1, 1, 1, 1, 1, 1 };
		}
		else
		{
			this.statsMult = statsMult;
		}
		this.unlockedPlanB = unlockedPlanB;
		this.extraMarks = extraMarks;
		this.expandPopulation = expandPopulation;
		this.extraMana = extraMana;
		this.extraMiningEfficiency = extraMiningEfficiency;
		this.readingLimitMult = readingLimitMult;
		this.extraRunicXP = extraRunicXP;
		this.unlockedEnhanceRunic = unlockedEnhanceRunic;
		this.unlockedQueryPurchase = unlockedQueryPurchase;
		this.extraSpecRows = extraSpecRows;
		this.unlockedMapSelect = unlockedMapSelect;
		this.soulMult = soulMult;
		this.startingBonuses = startingBonuses;
	}
	/// <summary>
	/// Combines two effect bundles. For example, readingLimitMult 1.2 and 1.5 give 1.8, and
	/// extraMana 2 and 3 give 5. statsMult is multiplied element by element over six entries. When
	/// one side is null, the other side is copied and an error is printed.
	/// </summary>
	public static specialBonusItems operator +(specialBonusItems v1, specialBonusItems v2)
	{
		// Starts at all ones, so the both-null branch already yields the neutral result.
		float[] _statsMult = new float[] { 1, 1, 1, 1, 1, 1 };
		if (v1.statsMult == null && v2.statsMult == null)
		{
			gameManager.authorizePrint("error: statsMult is null 1");
			_statsMult = new float[] { 1, 1, 1, 1, 1, 1 };

		}
		else if (v1.statsMult == null)
		{
			gameManager.authorizePrint("error: statsMult is null 2");
			for (int i = 0; i < 6; i++)
			{
				_statsMult[i] = v2.statsMult[i];
			}
		}

		else if (v2.statsMult == null)
		{
			gameManager.authorizePrint("error: statsMult is null 3");
			for (int i = 0; i < 6; i++)
			{
				_statsMult[i] = v1.statsMult[i];
			}
		}
		else
		{
			for (int i = 0; i < 6; i++)
			{
				_statsMult[i] = v1.statsMult[i] * v2.statsMult[i];
			}
		}

		return new specialBonusItems(v1.extraMana + v2.extraMana, v1.extraMiningEfficiency + v2.extraMiningEfficiency
			, v1.readingLimitMult * v2.readingLimitMult
			, v1.extraRunicXP + v2.extraRunicXP
			, v1.unlockedEnhanceRunic || v2.unlockedEnhanceRunic
			, v1.unlockedQueryPurchase || v2.unlockedQueryPurchase
			, v1.unlockedMapSelect || v2.unlockedMapSelect
			, v1.extraSpecRows + v2.extraSpecRows
			, v1.soulMult * v2.soulMult
			, v1.startingBonuses + v2.startingBonuses //addditive starting bonuses
			, v1.unlockedPlanB || v2.unlockedPlanB
			, v1.extraMarks + v2.extraMarks
			, v1.expandPopulation + v2.expandPopulation
			, _statsMult);
	}
}
