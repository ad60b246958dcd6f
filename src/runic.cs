/*
 * Defines a placed combat unit for a grid board. It loads base stats from the atlas by runicID and
 * scales them by star. It then rebuilds the derived stats (attack, attack speed, health, armor,
 * range, mana) from the base values plus bonuses from the player manager, the grid cell, the
 * inherent skill and one equipment slot. Every frame, attackAttempt checks validity and cooldown,
 * builds an attackmodifier and fires bullets at the nearest enemy, or heals an ally when the unit
 * is a Priest. Incoming damage passes through calculateDamageTaken and then loseHealth; death
 * starts a resurrection countdown. Powers live in a list and are removed in batches through
 * powersToRemove at the end of each second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using TMPro;
using UnityEngine;

/// <summary>
/// A board unit that also acts as a creature for powers and skills; instances sort by tier first,
/// then by runicID.
/// </summary>
public class runic : placeableObject, creature, visible, IComparable<runic>
{
	/// <summary>
	/// Order matters here: atlas must be assigned before setRunicByID reads it, and resetRange runs
	/// last so the atlas range feeds the indicator scale and actualRange.
	/// </summary>
	private void Awake()
	{
		// These lookups find scene objects by name; if an object is absent, Find returns null and
		// the GetComponent call throws.
		atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
		gm = GameObject.Find("gameManager");
		Icon = (Resources.Load("UIResources/icon") as GameObject);
		resurrectTimer.gameObject.SetActive(false);
		// Neutral damage scaling until resetAttackSpeed computes a real conversion.
		attackSpeedConversion = 1f;
		setRunicByID();
		base.Start();
		gamemanager = gm.GetComponent<gameManager>();
		resetRange();
	}

	/// <summary>
	/// The bar components are fetched before updateHealthBar and updateManaBar, which skip drawing
	/// when they are null. resetStarsByStar then rebuilds every stat for the current star.
	/// </summary>
	private void Start()
	{
		maintainedHealthBar = healthBar.GetComponent<healthBarManager>();
		updateHealthBar();
		maintainedManaBar = ManaBar.GetComponent<healthBarManager>();
		updateManaBar();
		resetStarsByStar();
		currentHealth = health;
		resetMana();
		// Mana always starts empty here, so the first skill cast needs a full charge.
		currentMana = 0f;
		// Cached because attackAction and selectTarget read it on every attack; applyKind and
		// clearAppliedKind refresh it.
		isHealer = isPriest();
	}

	private void Update()
	{
		attackAttempt();
		base.Update();
	}

	/// <summary>
	/// The damage is scheduled on a coroutine, so it only lands if this component is still running
	/// when the delay ends.
	/// </summary>
	public void delayLoseHealth(float health, float seconds, runic source = null, bool isPercentage = false)
	{
		StartCoroutine(loseHealthAfter(health, seconds, source));
	}

	/// <summary>
	/// After the wait, the amount goes straight to loseHealth, so armor, powers and skills in
	/// calculateDamageTaken never reduce it.
	/// </summary>
	public IEnumerator loseHealthAfter(float health, float seconds, runic source = null)
	{
		yield return new WaitForSeconds(seconds);
		loseHealth(health, null);
		yield break;
	}

	/// <summary>
	/// Rebuilds base stats from the atlas for the current star. With starUpMult 2 and star 3,
	/// attack, health and armor are the atlas values times 4, and attack speed is the atlas value
	/// plus 0.2. Range and mana are not star-scaled.
	/// </summary>
	public void resetStarsByStar()
	{
		// The star text and the achievement check at star 6 or above run only when starUped is
		// set.
		if (starUped)
		{
			generateAnimatedText("", utils.generateStarStr(star), "", Color.white, 2f);
			if (star >= 6)
			{
				playermanager.tryCompleteAchievement((int)achievementTypes.TwoTeenSoul, 0);
			}
		}
		// Atlas stats layout, as read in setRunicByID: 0 attack, 1 armor, 2 health, 3 range, 4
		// attack speed, 5 mana, 6 tier.
		float[] runicStatsInfo = atlas.getRunicDataByID(runicID).getRunicStatsInfo();
		baseAttack = runicStatsInfo[0] * Mathf.Pow(starUpMult, star - 1);
		baseHealth = runicStatsInfo[2] * Mathf.Pow(starUpMult, star - 1);
		baseArmor = runicStatsInfo[1] * Mathf.Pow(starUpMult, star - 1);
		baseAttackSpeed = runicStatsInfo[4] + 0.1f * (star - 1);
		// Frame sprites exist per star up to 4; any higher star reuses frame 4.
		if (star <= 4)
		{
			frame.GetComponent<SpriteRenderer>().sprite = (Resources.Load("runicFrames/" + star.ToString(), typeof(Sprite)) as Sprite);
		}
		else
		{
			frame.GetComponent<SpriteRenderer>().sprite = (Resources.Load("runicFrames/4", typeof(Sprite)) as Sprite);
		}
		// Tiers 1 to 5 map to qualityColors entries 0 to 4; every tier above 5 shares the last
		// entry.
		if (tier <= 5)
		{
			frame.GetComponent<SpriteRenderer>().color = qualityColors[tier - 1];
		}
		else
		{
			frame.GetComponent<SpriteRenderer>().color = qualityColors[5];
		}
		if (inherentSkill != null)
		{
			inherentSkill.setLevel(star);
		}
		// resetMaxHealth keeps the old health ratio, but the next line overrides that and refills
		// health after a star change.
		resetAllStats();
		currentHealth = health;
		resetName();
	}

	/// <summary>
	/// Base stats are rebuilt before special attacks, and the UI panel is refreshed only for the
	/// selected unit.
	/// </summary>
	public void resetAllStats()
	{
		resetBaseStats();
		resetSpecialAttacks();
		if (selected)
		{
			uimanager.updateRunicDisplay(this);
		}
	}

	/// <summary>
	/// Haste is computed first because attack, attack speed, health and armor all multiply by 1 +
	/// haste/100; range does not use haste.
	/// </summary>
	public override void resetBaseStats()
	{
		resetHaste();
		resetAttackSpeed();
		resetAttack();
		resetMaxHealth();
		resetArmor();
		resetRange();
		resetMana();
	}

	/// <summary>
	/// With an empty runicID, this logs and returns, so every field keeps its default. Race and
	/// class arrays are cloned, so applyKind's edits on this unit never touch the shared atlas
	/// arrays.
	/// </summary>
	public void setRunicByID()
	{
		if (runicID == "")
		{
			Debug.Log("error: runic ID is empty.");
			return;
		}
		runicData runicDataByID = atlas.getRunicDataByID(runicID);
		float[] runicStatsInfo = runicDataByID.getRunicStatsInfo();
		baseAttack = runicStatsInfo[0];
		baseArmor = runicStatsInfo[1];
		baseHealth = runicStatsInfo[2];
		range = (int)runicStatsInfo[3];
		baseAttackSpeed = runicStatsInfo[4];
		baseMaxMana = runicStatsInfo[5];
		maxMana = runicStatsInfo[5];
		tier = (int)runicStatsInfo[6];
		if (atlas.runicTextAtlas.ContainsKey(runicID))
		{
			objectName = ((description)atlas.runicTextAtlas[runicID]).name;
		}
		setImage();
		runicClass = (string[])runicDataByID.runicClass.Clone();
		runicRace = (string[])runicDataByID.runicRace.Clone();
		// runicKinds is rebuilt with races first, then classes, skipping blanks. For example, race
		// {"Undead",""} and class {"Warlock",""} give {"Undead","Warlock",""}, and the free slot
		// stays open for applyKind.
		runicKinds = new string[]
		{
			"",
			"",
			""
		};
		int kindIndex = 0;
		foreach (string raceName in runicRace)
		{
			if (raceName != "")
			{
				runicKinds[kindIndex] = raceName;
				kindIndex++;
			}
		}
		foreach (string className in runicClass)
		{
			if (className != "")
			{
				runicKinds[kindIndex] = className;
				kindIndex++;
			}
		}
		inherentSkillID = runicDataByID.skillName;
		// The skill prefab is found by the skill name under Resources; if none exists, no skill is
		// created here.
		skill skillPrefab = Resources.Load<skill>("skillsPrefab/" + inherentSkillID);
		if (skillPrefab != null)
		{
			// The skill is spawned as a child of this unit and gets its owner and mana requirement
			// before onApplyedToRunic runs. manaReq takes the atlas mana before any player bonus
			// from resetMana.
			inherentSkill = Instantiate<skill>(skillPrefab, base.transform.position, Quaternion.identity, base.transform);
			inherentSkill.Owner = this;
			inherentSkill.manaReq = maxMana;
			inherentSkill.skillID = inherentSkillID;
			inherentSkill.onApplyedToRunic();
		}
	}

	/// <summary>
	/// Display name is the atlas text name followed by the star sprite string.
	/// </summary>
	public void resetName()
	{
		runicName = objectName + utils.generateStarStr(star);
	}

	/// <summary>
	/// Haste is the sum of baseHaste, the player's kind bonus, level times the upgrade haste, the
	/// tech-tree haste per activated kind, and the cell's frenzy. For example, level 3 with
	/// runicUpgradeHaste 2 adds 6. The player manager is found by name on first use.
	/// </summary>
	public void resetHaste()
	{
		float totalHaste = baseHaste;
		if (playermanager == null)
		{
			playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
		}
		totalHaste += playermanager.getHasteBonus(runicKinds);
		totalHaste += level * playermanager.runicUpgradeHaste;
		totalHaste += playermanager.hastePerAKindFromTechTree * playermanager.activatedKindCount;
		if (placedgrid != null)
		{
			totalHaste += placedgrid.frenzyApplied;
		}
		haste = totalHaste;
	}

	public override void setImage()
	{
		base.setImage();
		// In simpleIconMode the sprite named runicID plus "_old" is loaded instead of the plain
		// runicID sprite.
		if (gameManager.simpleIconMode)
		{
			objectImage.GetComponent<SpriteRenderer>().sprite = (Resources.Load("runicResources/" + runicID + "_old", typeof(Sprite)) as Sprite);
			return;
		}
		objectImage.GetComponent<SpriteRenderer>().sprite = (Resources.Load("runicResources/" + runicID, typeof(Sprite)) as Sprite);
	}

	/// <summary>
	/// The skill fires only when the unit is alive, not dragging, out of the shop and on a valid
	/// cell. Mana is emptied before activation, and every kind of this unit is told afterwards;
	/// kind entries that resolve to null are skipped.
	/// </summary>
	public void useSkill()
	{
		if (!getValidity())
		{
			return;
		}
		loseMana();
		if (inherentSkill != null)
		{
			inherentSkill.activate();
		}
		foreach (string key in runicKinds)
		{
			abstractKind kind = (abstractKind)playermanager.kindsList[key];
			if (kind != null)
			{
				kind.onCastedSkill(this);
			}
		}
	}

	/// <summary>
	/// Draws currentHealth/health, so a value above 1 is passed on when healing has pushed health
	/// over the maximum.
	/// </summary>
	public void updateHealthBar()
	{
		if (maintainedHealthBar != null)
		{
			maintainedHealthBar.setHealthBar(currentHealth / health);
		}
	}

	public void updateManaBar()
	{
		if (maintainedHealthBar != null)
		{
			// maxMana of -1 marks a unit without a mana skill, and its bar is drawn empty.
			if (maxMana == -1f)
			{
				maintainedManaBar.setHealthBar(0f);
				return;
			}
			maintainedManaBar.setHealthBar(currentMana / maxMana);
		}
	}

	public override void selectOrUnselect()
	{
		base.selectOrUnselect();
	}

	public override void unselect()
	{
		base.unselect();
		rangeIndicator.SetActive(false);
		uimanager.unSelectRunic(this);
	}

	/// <summary>
	/// Selecting shows the range indicator and hands this unit to the UI manager; unselect reverses
	/// both.
	/// </summary>
	public override void select()
	{
		base.select();
		rangeIndicator.SetActive(true);
		uimanager.selectRunic(this);
	}

	/// <summary>
	/// The target is dropped so that a new one is chosen from the new position after the drop.
	/// </summary>
	public override void startDragging()
	{
		base.startDragging();
		rangeIndicator.SetActive(true);
		attackTarget = null;
	}

	/// <summary>
	/// Runs the same cell search and cleanup as endDragging, reading the cursor in world space
	/// through theCamera. A unit in the shop or library returns before anything changes.
	/// </summary>
	public void simulateEndDragging()
	{
		Vector3 cursorPosition = utils.mouse2World(theCamera, Input.mousePosition);
		if (inShopOrLibrary)
		{
			return;
		}
		// Acts as an "infinite" starting distance, so any real cell can win the first comparison.
		float closestDistance = 100000f;
		baseGrid closestGrid = null;
		List<baseGrid> friendlyGrids = gamemanager.friendlyGrids;
		// forceShiftToFriendly means a force-shift out of an invalid cell, where any empty friendly
		// cell is taken regardless of distance. forceShiftToSpec means a force-shift out of a valid
		// cell when there is a spare spec slot.
		bool hasSparePopulation = playermanager.hasSparePopulation();
		bool forceShiftToFriendly = forceShift && !leftGridValidity && hasSparePopulation;
		bool forceShiftToSpec = forceShift && leftGridValidity && playermanager.hasSpareSpec();
		if (friendlyGrids != null)
		{
			foreach (baseGrid grid in friendlyGrids)
			{
				float distance = grid.distanceFrom(base.transform.position);
				// With forceShiftToFriendly, each empty cell overrides the distance test, so the last empty cell
				// in list order wins, not the nearest. Without it, a cell qualifies if it is empty
				// and there is population room, or if it lies under the cursor during a drag.
				if ((forceShiftToFriendly && grid.placedObject == null) || (distance < closestDistance && ((grid.placedObject == null && hasSparePopulation) || (dragged && grid.isOnGrid(cursorPosition) && (hasSparePopulation || grid.placedObject != null)))))
				{
					closestDistance = distance;
					closestGrid = grid;
				}
			}
		}
		// Spec cells are searched unless a friendly force-shift already found a cell. They need no
		// spare population: an empty cell qualifies, or during a drag, any cell under the cursor.
		// With forceShiftToSpec, the last empty spec cell in loop order wins.
		baseGrid[,] specGrids = gamemanager.specGrids;
		if (specGrids != null && (!forceShiftToFriendly || closestGrid == null))
		{
			for (int i = 0; i < specGrids.GetLength(0); i++)
			{
				for (int j = 0; j < specGrids.GetLength(1); j++)
				{
					float distance = specGrids[i, j].distanceFrom(base.transform.position);
					if ((forceShiftToSpec && specGrids[i, j].placedObject == null) || (distance < closestDistance && (specGrids[i, j].placedObject == null || (dragged && specGrids[i, j].isOnGrid(cursorPosition)))))
					{
						closestDistance = distance;
						closestGrid = specGrids[i, j];
					}
				}
			}
		}
		// Special cells count only if canPlace is set and the cursor is over them. They are
		// skipped during a friendly force-shift, and during a spec force-shift once a cell is
		// found.
		List<baseGrid> specialGrids = gamemanager.specialGrids;
		if (specialGrids != null && !forceShiftToFriendly && (!forceShiftToSpec || closestGrid == null))
		{
			for (int k = 0; k < specialGrids.Count; k++)
			{
				if (specialGrids[k] != null && specialGrids[k].canPlace)
				{
					float distance = specialGrids[k].distanceFrom(base.transform.position);
					if (distance < closestDistance && specialGrids[k].isOnGrid(cursorPosition))
					{
						closestDistance = distance;
						closestGrid = specialGrids[k];
					}
				}
			}
		}
		// When no cell is found, the unit stays where it is and only the drag flags and the
		// force-drag lock are cleared.
		gamemanager.isForceDragging = false;
		// acceptObject hands this unit to the chosen cell. Landing on a valid cell clears the
		// player's traditionalTowerDefender flag for every unit except WatchtowerBomber.
		if (closestGrid != null)
		{
			gamemanager.isForceDragging = false;
			gamemanager.isDraggingObject = false;
			closestGrid.acceptObject(this);
			if (closestGrid.isValidGrid && runicID != "WatchtowerBomber")
			{
				playermanager.traditionalTowerDefender = false;
			}
		}
		isdragging = false;
		dragged = false;
		forceDragging = false;
		forceShift = false;
		// The depth coordinate is reset to -0.2 after every drop, whether or not a cell was found.
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.2f);
		if (selected)
		{
			uimanager.updateRunicDisplay(this);
		}
		rangeIndicator.SetActive(false);
	}

	/// <summary>
	/// Mirrors simulateEndDragging step for step; a change to the cell rules has to be made in both
	/// methods.
	/// </summary>
	public override void endDragging()
	{
		Vector3 cursorPosition = utils.mouse2World(theCamera, Input.mousePosition);
		if (inShopOrLibrary)
		{
			return;
		}
		float closestDistance = 100000f;
		baseGrid closestGrid = null;
		List<baseGrid> friendlyGrids = gamemanager.friendlyGrids;
		bool hasSparePopulation = playermanager.hasSparePopulation();
		bool forceShiftToFriendly = forceShift && !leftGridValidity && hasSparePopulation;
		bool forceShiftToSpec = forceShift && leftGridValidity && playermanager.hasSpareSpec();
		if (friendlyGrids != null)
		{
			foreach (baseGrid grid in friendlyGrids)
			{
				float distance = grid.distanceFrom(base.transform.position);
				if ((forceShiftToFriendly && grid.placedObject == null) || (distance < closestDistance && ((grid.placedObject == null && hasSparePopulation) || (dragged && grid.isOnGrid(cursorPosition) && (hasSparePopulation || grid.placedObject != null)))))
				{
					closestDistance = distance;
					closestGrid = grid;
				}
			}
		}
		baseGrid[,] specGrids = gamemanager.specGrids;
		if (specGrids != null && (!forceShiftToFriendly || closestGrid == null))
		{
			for (int i = 0; i < specGrids.GetLength(0); i++)
			{
				for (int j = 0; j < specGrids.GetLength(1); j++)
				{
					float distance = specGrids[i, j].distanceFrom(base.transform.position);
					if ((forceShiftToSpec && specGrids[i, j].placedObject == null) || (distance < closestDistance && (specGrids[i, j].placedObject == null || (dragged && specGrids[i, j].isOnGrid(cursorPosition)))))
					{
						closestDistance = distance;
						closestGrid = specGrids[i, j];
					}
				}
			}
		}
		List<baseGrid> specialGrids = gamemanager.specialGrids;
		if (specialGrids != null && !forceShiftToFriendly && (!forceShiftToSpec || closestGrid == null))
		{
			for (int k = 0; k < specialGrids.Count; k++)
			{
				if (specialGrids[k] != null && specialGrids[k].canPlace)
				{
					float distance = specialGrids[k].distanceFrom(base.transform.position);
					if (distance < closestDistance && specialGrids[k].isOnGrid(cursorPosition))
					{
						closestDistance = distance;
						closestGrid = specialGrids[k];
					}
				}
			}
		}
		gamemanager.isForceDragging = false;
		if (closestGrid != null)
		{
			gamemanager.isForceDragging = false;
			gamemanager.isDraggingObject = false;
			closestGrid.acceptObject(this);
			if (closestGrid.isValidGrid && runicID != "WatchtowerBomber")
			{
				playermanager.traditionalTowerDefender = false;
			}
		}
		isdragging = false;
		dragged = false;
		forceDragging = false;
		forceShift = false;
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -0.2f);
		if (selected)
		{
			uimanager.updateRunicDisplay(this);
		}
		rangeIndicator.SetActive(false);
	}

	/// <summary>
	/// attack = (baseAttack + flat bonuses) × multiplier chain × haste factor, while a readable
	/// breakdown is built in statsDescriptions[0]. Example: baseAttack 10, skill bonus 2, no kind
	/// bonus, calcAttackMult 1.5, neutral cell and skill, haste 20 gives 12 × 1.5 × 1.2 = 21.6.
	/// </summary>
	public void resetAttack()
	{
		float flatBonus = 0f;
		statsDescriptions[0] = runicsAtlas.UITextAtlas[81] + "\n";
		statsDescriptions[0] += tempUtilsToStr(baseAttack) + " " + runicsAtlas.UITextAtlas[92] + "\n";
		float skillBonus = 0f;
		if (inherentSkill != null)
		{
			skillBonus += inherentSkill.getAttackBonus();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			skillBonus += equipped1.appliedSkill.getAttackBonus();
		}
		if (skillBonus != 0f)
		{
			flatBonus += skillBonus;
			statsDescriptions[0] += "+ " + tempUtilsToStr(skillBonus) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		// The player manager returns the new flat bonus together with the breakdown text for kind
		// and tech bonuses.
		Tuple<float, string> bonusResult = playermanager.calcAttackBonus(flatBonus, runicKinds);
		flatBonus = bonusResult.Item1;
		statsDescriptions[0] += bonusResult.Item2;
		float mult = attackMult;
		Tuple<float, string> multResult = playermanager.calcAttackMult(mult, runicKinds, runicID);
		mult = multResult.Item1;
		statsDescriptions[0] += multResult.Item2;
		float factor = 1f;
		if (placedgrid != null)
		{
			factor *= placedgrid.calcAttackMult();
			// Cell factors within 0.001 of 1 count as neutral and are left out of both the
			// multiplier and the breakdown.
			if (Mathf.Abs(factor - 1f) >= 0.001f)
			{
				mult *= factor;
				statsDescriptions[0] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[101] + "\n";
			}
		}
		factor = 1f;
		if (inherentSkill != null)
		{
			factor *= inherentSkill.getAttackMult();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			factor *= equipped1.appliedSkill.getAttackMult();
		}
		if (factor != 1f)
		{
			mult *= factor;
			statsDescriptions[0] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		// Haste is a percentage: haste 50 gives a factor of 1.5, and negative haste shrinks the
		// stat.
		float hasteFactor = 1f + haste / 100f;
		if (hasteFactor != 1f)
		{
			statsDescriptions[0] += "* " + hasteFactor.ToString() + " " + runicsAtlas.UITextAtlas[102] + "\n";
		}
		attack = (baseAttack + flatBonus) * mult * hasteFactor;
	}

	/// <summary>
	/// Uses the same pipeline as resetAttack, then caps attack speed at 10 per second. Example: a
	/// computed speed of 15 becomes 10, with attackSpeedConversion 1.5. attackAttempt passes that
	/// value as extraPowerMult, so speed above the cap turns into damage.
	/// </summary>
	public void resetAttackSpeed()
	{
		float flatBonus = 0f;
		statsDescriptions[4] = runicsAtlas.UITextAtlas[85] + "\n";
		statsDescriptions[4] += tempUtilsToStr(baseAttackSpeed) + " " + runicsAtlas.UITextAtlas[92] + "\n";
		float skillBonus = 0f;
		if (inherentSkill != null)
		{
			skillBonus += inherentSkill.getAttackSpeedBonus();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			skillBonus += equipped1.appliedSkill.getAttackSpeedBonus();
		}
		if (skillBonus != 0f)
		{
			flatBonus += skillBonus;
			statsDescriptions[4] += "+ " + tempUtilsToStr(skillBonus) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		Tuple<float, string> bonusResult = playermanager.calcAttackSpeedBonus(flatBonus, runicKinds);
		flatBonus = bonusResult.Item1;
		statsDescriptions[4] += bonusResult.Item2;
		float mult = attackMult;
		Tuple<float, string> multResult = playermanager.calcAttackSpeedMult(mult, runicKinds);
		mult = multResult.Item1;
		statsDescriptions[4] += multResult.Item2;
		float factor = 1f;
		if (placedgrid != null)
		{
			// The cell computes its factor from 1 itself rather than multiplying into the running
			// value.
			factor = placedgrid.calcAttackSpeedMult(1f);
			if (Mathf.Abs(factor - 1f) >= 0.001f)
			{
				mult *= factor;
				statsDescriptions[4] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[101] + "\n";
			}
		}
		factor = 1f;
		if (inherentSkill != null)
		{
			factor *= inherentSkill.getAttackSpeedMult();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			factor *= equipped1.appliedSkill.getAttackSpeedMult();
		}
		if (factor != 1f)
		{
			mult *= factor;
			statsDescriptions[4] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		float hasteFactor = 1f + haste / 100f;
		if (hasteFactor != 1f)
		{
			statsDescriptions[4] += "* " + tempUtilsToStr(hasteFactor) + " " + runicsAtlas.UITextAtlas[102] + "\n";
		}
		attackSpeed = (baseAttackSpeed + flatBonus) * mult * hasteFactor;
		attackSpeedConversion = 1f;
		if (attackSpeed >= 10f)
		{
			attackSpeedConversion = attackSpeed / 10f;
			attackSpeed = 10f;
		}
	}

	/// <summary>
	/// Rebuilds max health without a breakdown text and keeps the current/max ratio. For example,
	/// 50 of 100 becomes 100 of 200 when the maximum doubles.
	/// </summary>
	public void resetMaxHealth()
	{
		float flatBonus = 0f;
		float healthRatio = currentHealth / health;
		if (inherentSkill != null)
		{
			flatBonus += inherentSkill.getHealthBonus();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			flatBonus += equipped1.appliedSkill.getHealthBonus();
		}
		flatBonus = playermanager.calcHealthBonus(flatBonus, runicKinds);
		float mult = attackMult;
		mult = playermanager.calcHealthMult(mult, runicKinds);
		if (placedgrid != null)
		{
			mult = placedgrid.calcHealthMult(mult);
		}
		if (inherentSkill != null)
		{
			mult *= inherentSkill.getHealthMult();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			mult *= equipped1.appliedSkill.getHealthMult();
		}
		health = (baseHealth + flatBonus) * mult * (1f + haste / 100f);
		currentHealth = health * healthRatio;
	}

	/// <summary>
	/// Follows the attack pipeline; the cell factor also receives this unit, and it stays 1 when
	/// the unit is not on a cell.
	/// </summary>
	public void resetArmor()
	{
		float flatBonus = 0f;
		statsDescriptions[1] = runicsAtlas.UITextAtlas[83] + "\n";
		statsDescriptions[1] += tempUtilsToStr(baseArmor) + " " + runicsAtlas.UITextAtlas[92] + "\n";
		float skillBonus = 0f;
		if (inherentSkill != null)
		{
			skillBonus += inherentSkill.getArmorBonus();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			skillBonus += equipped1.appliedSkill.getArmorBonus();
		}
		if (skillBonus != 0f)
		{
			flatBonus += skillBonus;
			statsDescriptions[1] += "+ " + tempUtilsToStr(skillBonus) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		Tuple<float, string> bonusResult = playermanager.calcArmorBonus(flatBonus, runicKinds);
		flatBonus = bonusResult.Item1;
		statsDescriptions[1] += bonusResult.Item2;
		float mult = attackMult;
		Tuple<float, string> multResult = playermanager.calcArmorMult(mult, runicKinds);
		mult = multResult.Item1;
		statsDescriptions[1] += multResult.Item2;
		float factor = 1f;
		if (placedgrid != null)
		{
			factor = placedgrid.calcArmorMult(1f, this);
		}
		if (Mathf.Abs(factor - 1f) >= 0.001f)
		{
			mult *= factor;
			statsDescriptions[1] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[101] + "\n";
		}
		factor = 1f;
		if (inherentSkill != null)
		{
			factor *= inherentSkill.getArmorMult();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			factor *= equipped1.appliedSkill.getArmorMult();
		}
		if (factor != 1f)
		{
			mult *= factor;
			statsDescriptions[1] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		float hasteFactor = 1f + haste / 100f;
		if (hasteFactor != 1f)
		{
			statsDescriptions[1] += "* " + tempUtilsToStr(hasteFactor) + " " + runicsAtlas.UITextAtlas[102] + "\n";
		}
		armor = (baseArmor + flatBonus) * mult * hasteFactor;
	}

	/// <summary>
	/// Range uses no haste, and its multiplier starts at 1. Example: range 3 with no bonuses gives
	/// a 7-tile diameter, an indicator scale of 7.7 and actualRange 12.25, which is the world
	/// distance used for targeting and for dropping out-of-range targets.
	/// </summary>
	public void resetRange()
	{
		float flatBonus = 0f;
		statsDescriptions[3] = runicsAtlas.UITextAtlas[87] + "\n";
		statsDescriptions[3] += tempUtilsToStr(range) + " " + runicsAtlas.UITextAtlas[92] + "\n";
		float skillBonus = 0f;
		if (inherentSkill != null)
		{
			skillBonus += inherentSkill.getRangeBonus();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			skillBonus += equipped1.appliedSkill.getRangeBonus();
		}
		if (skillBonus != 0f)
		{
			flatBonus += skillBonus;
			statsDescriptions[3] += "+ " + tempUtilsToStr(skillBonus) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		Tuple<float, string> bonusResult = playermanager.calcRangeBonus(flatBonus, runicKinds);
		flatBonus = bonusResult.Item1;
		statsDescriptions[3] += bonusResult.Item2;
		float mult = 1f;
		Tuple<float, string> multResult = playermanager.calcRangeMult(mult, runicKinds);
		mult = multResult.Item1;
		statsDescriptions[3] += multResult.Item2;
		float factor = 1f;
		if (placedgrid != null)
		{
			factor = placedgrid.calcRangeMult(1f);
		}
		if (Mathf.Abs(factor - 1f) >= 0.001f)
		{
			mult *= factor;
			statsDescriptions[3] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[101] + "\n";
		}
		factor = 1f;
		if (inherentSkill != null)
		{
			factor *= inherentSkill.getRangeMult();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			factor *= equipped1.appliedSkill.getRangeMult();
		}
		if (factor != 1f)
		{
			mult *= factor;
			statsDescriptions[3] += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[93] + "\n";
		}
		postRange = (range + flatBonus) * mult;
		float indicatorScale = 1.1f;
		float tileDiameter = postRange * 2f + 1f;
		rangeIndicator.transform.localScale = new Vector3(indicatorScale * tileDiameter, indicatorScale * tileDiameter, 0.01f);
		// The indicator stays shown only while the unit is selected.
		rangeIndicator.SetActive(selected);
		actualRange = tileDiameter * 1.75f;
	}

	/// <summary>
	/// Grantee values start from a copy of the skill's array, and the equipment skill's values are
	/// added element by element. Chance and factor are computed from clones of the base arrays, so
	/// repeated resets never compound into the base values. Only entry 0 of each description is
	/// shown.
	/// </summary>
	public void resetSpecialAttacks()
	{
		if (inherentSkill != null)
		{
			specialAttackGrantee = (float[])inherentSkill.getAttackGranteeBonus().Clone();
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			float[] attackGranteeBonus = equipped1.appliedSkill.getAttackGranteeBonus();
			for (int i = 0; i < specialAttackGrantee.Length; i++)
			{
				specialAttackGrantee[i] += attackGranteeBonus[i];
			}
		}
		specialAttacksDescriptions[0] = runicsAtlas.UITextAtlas[89] + "\n";
		specialAttacksDescriptions[1] = runicsAtlas.UITextAtlas[91] + "\n";
		specialAttacksDescriptions[1] += tempUtilsToStr(baseSpecialAttackFactor[0]) + "% " + runicsAtlas.UITextAtlas[92] + "\n";
		Tuple<float[], string[]> chanceResult = playermanager.calcSpecialAttackChance((float[])baseSpecialAttackChance.Clone(), runicKinds);
		Tuple<float[], string[]> factorResult = playermanager.calcSpecialAttackFactor((float[])baseSpecialAttackFactor.Clone(), runicKinds);
		specialAttackChance = chanceResult.Item1;
		specialAttackFactor = factorResult.Item1;
		specialAttacksDescriptions[0] += chanceResult.Item2[0];
		specialAttacksDescriptions[1] += factorResult.Item2[0];
	}

	/// <summary>
	/// Units with baseMaxMana -1 keep maxMana at -1. Otherwise, the player's mana bonus is added;
	/// currentMana is not clamped here.
	/// </summary>
	public void resetMana()
	{
		if (baseMaxMana == -1f)
		{
			return;
		}
		maxMana = baseMaxMana + playermanager.calcManaBonus(0f, runicKinds);
	}

	/// <summary>
	/// Full 3D distance, so the z offset between objects also counts.
	/// </summary>
	public float distanceFrom(Vector3 point)
	{
		return (base.transform.position - point).magnitude;
	}

	/// <summary>
	/// Fires only when the unit is valid and every power and skill allows action. The cooldown is
	/// set only after a shot succeeds: at attackSpeed 2, the next attack is 0.5 s later. A failed
	/// attempt is retried on the next frame.
	/// </summary>
	public void attackAttempt()
	{
		if (!this.getValidity() || !this.getAvalibility())
		{
			return;
		}
		if (this.nextAttackTime < Time.time)
		{
			attackmodifier modifier = this.getAttackModifier();
			if (this.attackAction(this.attack, modifier, null, true, false, false, null, 0, attackSpeedConversion))
			{
				this.nextAttackTime = Time.time + 1f / this.attackSpeed;
			}
			else
			{
				// No shot was fired, so the modifier and its powers are released.
				foreach (power power in modifier.powerApplied)
				{
					UnityEngine.Object.Destroy(power);
				}
				UnityEngine.Object.Destroy(modifier);
			}
		}
	}

	/// <summary>
	/// Each attack gets a new modifier holding copies of the special-attack arrays, so skills can
	/// edit it without changing the unit. The SnowFlake relic adds a 2-stack freeze, and either
	/// skill may return a replacement modifier.
	/// </summary>
	public attackmodifier getAttackModifier()
	{
		attackmodifier modifier = ScriptableObject.CreateInstance<attackmodifier>();
		modifier.specialAttackChance = (float[])this.specialAttackChance.Clone();
		modifier.specialAttackFactor = (float[])this.specialAttackFactor.Clone();
		modifier.specialAttackGrantee = (float[])this.specialAttackGrantee.Clone();
		if (playermanager.hasRelic("SnowFlake"))
		{
			power power = ScriptableObject.CreateInstance<freeze>();
			power.stacks = 2;
			modifier.powerApplied.Add(power);
		}
		if (inherentSkill != null)
		{
			modifier = inherentSkill.editModifier(modifier);
		}
		if (equipped1 != null && equipped1.appliedSkill != null)
		{
			modifier = equipped1.appliedSkill.editModifier(modifier);
		}
		return modifier;
	}

	/// <summary>
	/// Shorthand that fires with no modifier, gains mana and uses neutral power scaling.
	/// </summary>
	public bool attackAction(float damage)
	{
		return this.attackAction(damage, null, null, true, false, false, null, 0, 1f);
	}

	/// <summary>
	/// The prefab itself is configured and then instantiated, so the spawned copy carries these
	/// values. Damage goes through calculateDamageDealt first. The return value is the prefab, not
	/// the spawned bullet.
	/// </summary>
	public GameObject generateBullet(float damage, attackmodifier modifier, GameObject tar = null, bool ignoreOthers = false, bulletEffect effect = null)
	{
		if (effect == null)
		{
			effect = this.inherentSkill.getBulletEffect();
		}
		float dealtDamage = this.calculateDamageDealt(damage);
		this.bullet.GetComponent<bullet>().setAttackModifier(modifier);
		this.bullet.GetComponent<bullet>().damage = dealtDamage;
		this.bullet.GetComponent<bullet>().source = this;
		this.bullet.GetComponent<bullet>().setBulletEffect(effect);
		this.bullet.GetComponent<bullet>().target = tar;
		this.bullet.GetComponent<bullet>().ignoreOthers = ignoreOthers;
		UnityEngine.Object.Instantiate<GameObject>(this.bullet, base.transform.position, Quaternion.identity);
		return this.bullet;
	}

	/// <summary>
	/// Fires one bullet at each enemy picked by the game manager within shotRange, up to the
	/// requested quantity. The current target is passed into the pick.
	/// </summary>
	public void doMultiAttack(float damage, attackmodifier modifier, int quantity, float shotRange = 999f, bool isSkill = false, bool ignoreOthers = false, bulletEffect effect = null)
	{
		Enemy currentTarget = null;
		if (this.attackTarget != null)
		{
			currentTarget = this.attackTarget.GetComponent<Enemy>();
		}
		foreach (Enemy enemy in this.gamemanager.pickRandomEnemies(quantity, base.transform.position, shotRange, currentTarget, true))
		{
			this.generateBullet(damage, modifier, enemy.gameObject, ignoreOthers, effect);
		}
	}

	/// <summary>
	/// A target beyond actualRange is dropped first. A non-healer with no target searches and
	/// returns false, so the shot happens on a later call. A healer searches every call, shoots any
	/// enemy target, and sends a heal when there is no enemy target or the PriestSoul relic is
	/// owned. extraPowerMult applies only on the non-healer path.
	/// </summary>
	public bool attackAction(float damage, attackmodifier modifier, GameObject tar = null, bool getMana = true, bool ignoreOthers = false, bool isSkill = false, bulletEffect effect = null, int extraMultiShot = 0, float extraPowerMult = 1f)
	{
		if (this.attackTarget != null && this.distanceFrom(this.attackTarget.transform.position) > this.actualRange)
		{
			this.attackTarget = null;
		}
		if (!this.isHealer)
		{
			if (this.attackTarget == null && tar == null)
			{
				this.selectTarget();
				return false;
			}
			if (effect == null)
			{
				effect = this.inherentSkill.getBulletEffect();
			}
			if (tar == null)
			{
				tar = this.attackTarget;
			}
			this.generateBullet(damage * extraPowerMult, modifier, tar, ignoreOthers, effect);
		}
		else
		{
			this.selectTarget();
			if (this.attackTarget == null && this.healTarget == null && tar == null)
			{
				return false;
			}
			if (effect == null)
			{
				effect = this.inherentSkill.getBulletEffect();
			}
			if (tar == null)
			{
				tar = this.healTarget;
			}
			if (this.attackTarget != null)
			{
				this.generateBullet(damage, modifier, this.attackTarget, ignoreOthers, effect);
			}
			if (this.attackTarget == null || playermanager.hasRelic("PriestSoul"))
			{
				if (this.healTarget != null)
				{
					float healAmount = this.calculateDamageDealt(damage);
					this.healBullet.GetComponent<healBullet>().setAttackModifier(modifier);
					this.healBullet.GetComponent<healBullet>().target = this.healTarget;
					this.healBullet.GetComponent<healBullet>().damage = healAmount;
					this.healBullet.GetComponent<healBullet>().source = this;
					this.healBullet.GetComponent<healBullet>().ignoreOthers = ignoreOthers;
					this.healBullet.GetComponent<healBullet>().setBulletEffect(effect);
					UnityEngine.Object.Instantiate<GameObject>(this.healBullet, base.transform.position, Quaternion.identity);
				}
			}
		}
		// && binds before ||: extra bullets go out on normal attacks when grantee entry 3 is
		// positive, or on skill attacks with extraMultiShot. The count is the larger of the two,
		// so a grantee of 2 with no extra shots fires 2 more bullets.
		if (this.specialAttackGrantee[3] > 0f && !isSkill || extraMultiShot > 0 & isSkill)
		{
			// generateBullet applies calculateDamageDealt, so the damage is passed on as it is.
			this.doMultiAttack(damage, modifier, Mathf.Max((int)this.specialAttackGrantee[3], extraMultiShot), this.actualRange, isSkill, ignoreOthers, effect);
		}
		// Mana from an attack may fill the bar, and regenMana then casts the skill inside this
		// same call.
		if (getMana)
		{
			this.regenMana(playermanager.calculateManaGain(1f));
		}
		foreach (string key in this.runicKinds)
		{
			abstractKind kind = (abstractKind)playermanager.kindsList[key];
			if (kind != null)
			{
				kind.onAttackDealt(this);
			}
		}
		return true;
	}

	/// <summary>
	/// Fires a straight shot with the given speed and angle and no target, at 0.3 times the
	/// modifier's scaleMult in size. The modifier and effect fall back to this unit's own when
	/// null.
	/// </summary>
	public bool targetlessAttack(float damage, float bulletspeed, float angle, attackmodifier modifier = null, bool canPierce = false, bulletEffect effect = null)
	{
		if (modifier == null)
		{
			modifier = this.getAttackModifier();
		}
		if (effect == null)
		{
			effect = this.inherentSkill.getBulletEffect();
		}
		this.targetlessBullet.GetComponent<targetlessBullet>().speed = bulletspeed;
		float dealtDamage = this.calculateDamageDealt(damage);
		this.targetlessBullet.GetComponent<targetlessBullet>().setAttackModifier(modifier);
		this.targetlessBullet.GetComponent<targetlessBullet>().damage = dealtDamage;
		this.targetlessBullet.GetComponent<targetlessBullet>().source = this;
		this.targetlessBullet.GetComponent<targetlessBullet>().angle = angle;
		this.targetlessBullet.GetComponent<targetlessBullet>().canPierce = canPierce;
		this.targetlessBullet.GetComponent<targetlessBullet>().setBulletEffect(effect);
		GameObject firedBullet = UnityEngine.Object.Instantiate<GameObject>(this.targetlessBullet, base.transform.position, Quaternion.identity);
		firedBullet.transform.localScale = new Vector3(0.3f * modifier.scaleMult, 0.3f * modifier.scaleMult, firedBullet.transform.localScale.z);
		return true;
	}

	/// <summary>
	/// Spawns a damage area at this position plus offset, with scale as its range; missing modifier
	/// or effect are filled in as in targetlessAttack.
	/// </summary>
	public bool hitboxAttack(float damage, Vector3 offset, float scale, attackmodifier modifier = null, bulletEffect effect = null)
	{
		if (modifier == null)
		{
			modifier = this.getAttackModifier();
		}
		if (effect == null)
		{
			effect = this.inherentSkill.getBulletEffect();
		}
		float dealtDamage = this.calculateDamageDealt(damage);
		this.damageHitbox.GetComponent<damageHitBox>().setAttackModifier(modifier);
		this.damageHitbox.GetComponent<damageHitBox>().damage = dealtDamage;
		this.damageHitbox.GetComponent<damageHitBox>().source = this;
		this.damageHitbox.GetComponent<damageHitBox>().range = scale;
		this.damageHitbox.GetComponent<damageHitBox>().bulleteffect = effect;
		UnityEngine.Object.Instantiate<GameObject>(this.damageHitbox, base.transform.position + offset, Quaternion.identity);
		return true;
	}

	/// <summary>
	/// Outgoing damage is transformed in order: inherent skill, equipment skill, then each power in
	/// list order.
	/// </summary>
	public float calculateDamageDealt(float damage)
	{
		if (this.inherentSkill != null)
		{
			damage = this.inherentSkill.calculateDamageDealt(damage);
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			damage = this.equipped1.appliedSkill.calculateDamageDealt(damage);
		}
		foreach (power power in this.powers)
		{
			damage = power.calculateDamageDealt(damage);
		}
		return damage;
	}

	/// <summary>
	/// Incoming damage passes through the player-wide rule, powers, skills and kinds, and flat
	/// armor is subtracted last. Example: 30 with no modifiers and armor 10 gives 20; armor 40
	/// gives -10, which takeDamage clamps to 0.
	/// </summary>
	public float calculateDamageTaken(float damage, Enemy source = null)
	{
		damage = playermanager.calculateDamageRunicsTaken(damage);
		foreach (power power in this.powers)
		{
			damage = power.calculateDamageTaken(damage, source);
		}
		if (this.inherentSkill != null)
		{
			damage = this.inherentSkill.calculateDamageTaken(damage);
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			damage = this.equipped1.appliedSkill.calculateDamageTaken(damage);
		}
		foreach (string key in this.runicKinds)
		{
			abstractKind kind = (abstractKind)playermanager.kindsList[key];
			if (kind != null)
			{
				damage = kind.calculateDamageTaken(damage);
			}
		}
		damage -= this.armor;
		return damage;
	}

	/// <summary>
	/// Healing passes through unchanged; heal calls it as a hook.
	/// </summary>
	public float calculateHealingTaken(float amount)
	{
		return amount;
	}

	public void takeDamage(float amount)
	{
		takeDamage(null, amount);
	}

	/// <summary>
	/// Dead units ignore damage. The Rose relic adds thorns worth a quarter of attack on every hit,
	/// even one reduced to zero; attack 10 gives 2 stacks.
	/// </summary>
	public void takeDamage(Enemy source, float amount)
	{
		if (this.isdead)
		{
			return;
		}
		amount = this.calculateDamageTaken(amount, source);
		if (playermanager.hasRelic("Rose"))
		{
			power power = ScriptableObject.CreateInstance<thorns>();
			power.stacks = (int)(this.attack * 0.25f);
			this.applyPower(power);
		}
		this.loseHealth(Mathf.Max(amount, 0f), null);
	}

	/// <summary>
	/// onDamageTaken runs before the health drops, so its XP gain and any WarriorSoul counterattack
	/// happen even on a killing blow. At 0 or below, health is clamped and death runs in place of
	/// the bar update.
	/// </summary>
	public void loseHealth(float health, runic source = null)
	{
		onDamageTaken(health);
		this.currentHealth -= health;
		if (this.currentHealth <= 0f)
		{
			this.currentHealth = 0f;
			this.death();
			return;
		}
		this.updateHealthBar();
	}

	/// <summary>
	/// Dead units and negative amounts are ignored. Skills see the raw amount. The cap is health ×
	/// overHealMax: with health 100 and cap 120, healing 30 at 110 stops at 120 and passes 20 to
	/// onOverHealed.
	/// </summary>
	public void heal(float amount)
	{
		if (this.isdead)
		{
			return;
		}
		if (amount < 0f)
		{
			return;
		}
		if (this.inherentSkill != null)
		{
			this.inherentSkill.onHealed(amount);
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			this.equipped1.appliedSkill.onHealed(amount);
		}
		float overHealCap = this.health * playermanager.overHealMax;
		amount = this.calculateHealingTaken(amount);
		if (this.currentHealth + amount > overHealCap)
		{
			this.onOverHealed(this.currentHealth + amount - overHealCap);
			this.currentHealth = overHealCap;
		}
		else
		{
			this.currentHealth += amount;
		}
		this.updateHealthBar();
	}

	/// <summary>
	/// The cast truncates before the integer division: 21.7 excess becomes 21, giving 10 armor
	/// stacks. It is applied without the trigger, so the source is not notified.
	/// </summary>
	public void onOverHealed(float amount)
	{
		if (playermanager.hasRelic("Seed"))
		{
			power power = ScriptableObject.CreateInstance<armor>();
			power.source = this;
			power.stacks = (int)amount / 2;
			this.applyPower(power, false);
		}
	}

	/// <summary>
	/// Counts as full when within 1 point of the overheal cap, so a cap of 120 treats 119 as full;
	/// healers skip such allies.
	/// </summary>
	public bool isFullHealth()
	{
		float overHealCap = this.health * playermanager.overHealMax;
		return this.currentHealth >= overHealCap - 1f;
	}

	/// <summary>
	/// The guard makes repeated deaths harmless. Mana is emptied, and resurrection is scheduled
	/// after resurrectTime seconds.
	/// </summary>
	public void death()
	{
		if (this.isdead)
		{
			return;
		}
		this.isdead = true;
		this.currentMana = 0f;
		this.updateManaBar();
		base.StartCoroutine(this.resurrectCD(this.resurrectTime));
	}

	/// <summary>
	/// Counts down in one-second steps, showing whole seconds while the sprite is hidden. A wait of
	/// 2.5 shows 2, then 1, then 0, then -0 rounds to 0 across three waits before resurrect.
	/// </summary>
	public IEnumerator resurrectCD(float resurrectTime = 0f)
	{
		this.resurrectTimer.gameObject.SetActive(true);
		this.objectImage.gameObject.SetActive(false);
		float waitTime = resurrectTime;
		this.resurrectTimer.text = ((int)waitTime).ToString();
		while (waitTime > 0f)
		{
			yield return new WaitForSeconds(1f);
			waitTime -= 1f;
			this.resurrectTimer.text = ((int)waitTime).ToString();
		}
		this.resurrect();
		yield break;
	}

	/// <summary>
	/// Revives at full health; mana stays at the zero set by death.
	/// </summary>
	public void resurrect()
	{
		this.isdead = false;
		this.currentHealth = this.health;
		this.updateHealthBar();
		this.resurrectTimer.gameObject.SetActive(false);
		this.objectImage.gameObject.SetActive(true);
	}

	/// <summary>
	/// Valid means alive, not being dragged, not in the shop or library, and on a cell flagged
	/// valid.
	/// </summary>
	public bool getValidity()
	{
		return !this.isdead && !this.isdragging && !this.inShopOrLibrary && this.placedgrid != null && this.placedgrid.isValidGrid;
	}

	/// <summary>
	/// A healer first picks the nearest damaged, valid ally other than itself. An enemy search
	/// follows for non-healers, for healers with no heal target, or with PriestSoul. Both searches
	/// use a strict less-than against actualRange, so something exactly at that distance is not
	/// picked.
	/// </summary>
	public void selectTarget()
	{
		if (this.isHealer)
		{
			ArrayList ownedRunics = this.gamemanager.playermanager.ownedRunics;
			float closestDistance = this.actualRange;
			runic closestAlly = null;
			foreach (runic ally in ownedRunics)
			{
				if (!ally.isFullHealth() && !ally.Equals(this) && ally.getValidity())
				{
					float distance = this.distanceFrom(ally.transform.position);
					if (distance < closestDistance)
					{
						closestDistance = distance;
						closestAlly = ally;
					}
				}
			}
			if (closestAlly != null)
			{
				this.healTarget = closestAlly.gameObject;
			}
			else
			{
				this.healTarget = null;
			}
		}
		if (!this.isHealer || (this.isHealer && this.healTarget == null) || playermanager.hasRelic("PriestSoul"))
		{
			ArrayList enemiesList = this.gamemanager.enemiesList;
			float closestDistance = this.actualRange;
			Enemy closestEnemy = null;
			for (int i = 0; i < enemiesList.Count; i++)
			{
				// Null entries in the enemies list are skipped.
				if (enemiesList[i] != null)
				{
					float distance = this.distanceFrom(((Enemy)enemiesList[i]).transform.position);
					if (distance < closestDistance)
					{
						closestDistance = distance;
						closestEnemy = (Enemy)enemiesList[i];
					}
				}
			}
			if (closestEnemy != null)
			{
				this.attackTarget = closestEnemy.gameObject;
				return;
			}
			this.attackTarget = null;
		}
	}

	/// <summary>
	/// Wave-end heals and skill and power triggers run only while the unit is valid. The
	/// WarlockSoul and UndeadAtlas relic powers are applied regardless of validity.
	/// </summary>
	public void endOfWave()
	{
		if (this.getValidity())
		{
			if (playermanager.hasRelic("BurningBlood"))
			{
				// BurningBlood restores 16% of max health, for example 16 on a 100-health unit.
				this.heal(this.health * 0.16f);
			}
			if (this.inherentSkill != null)
			{
				this.inherentSkill.triggerEndOfWave();
			}
			if (this.equipped1 != null && this.equipped1.appliedSkill != null)
			{
				this.equipped1.appliedSkill.triggerEndOfWave();
			}
			for (int i = 0; i < this.powers.Count; i++)
			{
				this.powers[i].endOfWave();
			}
		}
		if (playermanager.hasRelic("WarlockSoul") && this.hasKind("Warlock"))
		{
			power power = ScriptableObject.CreateInstance<absorb>();
			power.stacks = 3;
			power.source = this;
			this.applyPower(power);
		}
		if (playermanager.hasRelic("UndeadAtlas") && this.hasKind("Undead"))
		{
			power eternityPower = ScriptableObject.CreateInstance<eternity>();
			eternityPower.stacks = 2;
			eternityPower.source = this;
			this.applyPower(eternityPower);
		}
	}

	/// <summary>
	/// Mana regenerates every second, and regenMana itself skips dead units. Skill ticks need
	/// validity, but power ticks always run.
	/// </summary>
	public void endOfSecond()
	{
		this.regenMana(1f);
		if (this.getValidity())
		{
			if (this.inherentSkill != null)
			{
				this.inherentSkill.triggerEndOfSec();
			}
			if (this.equipped1 != null && this.equipped1.appliedSkill != null)
			{
				this.equipped1.appliedSkill.triggerEndOfSec();
			}
		}
		for (int i = 0; i < this.powers.Count; i++)
		{
			this.powers[i].triggerEndOfSecond();
		}
		// Expired powers are removed here, after all ticks, so that the powers list is never
		// changed while it is being iterated.
		this.removeExpiredPowers();
	}

	public void onEnemySpawn(Enemy e)
	{
		if (this.inherentSkill != null)
		{
			this.inherentSkill.onEnemySpawn(e);
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			this.equipped1.appliedSkill.onEnemySpawn(e);
		}
	}

	/// <summary>
	/// Because &amp;&amp; short-circuits, once one part refuses, later parts are not asked.
	/// </summary>
	public bool getAvalibility()
	{
		bool available = true;
		foreach (power power in this.powers)
		{
			available = (available && power.getAvalibility());
		}
		if (this.inherentSkill != null)
		{
			available = (available && this.inherentSkill.getAvalibility());
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			available = (available && this.equipped1.appliedSkill.getAvalibility());
		}
		return available;
	}

	/// <summary>
	/// Needs an inherent skill, life and a mana bar. While the skill is enchanting, the gain goes
	/// to furtherEnchant instead. The cast fires only when mana exceeds the maximum: with max 10,
	/// 9.5 plus 1 clamps to 10 and calls useSkill, which empties it if the unit is valid. Equipment
	/// always receives the gain.
	/// </summary>
	public void regenMana(float amount)
	{
		if (this.inherentSkill != null && !this.isdead && this.maxMana != -1f)
		{
			if (this.inherentSkill.isEnchanting)
			{
				this.inherentSkill.furtherEnchant(amount);
			}
			else
			{
				this.currentMana += amount;
				if (this.currentMana > this.maxMana)
				{
					this.currentMana = this.maxMana;
					this.useSkill();
				}
				this.updateManaBar();
			}
		}
		if (this.equipped1 != null)
		{
			this.equipped1.regenMana(amount);
		}
	}

	public void loseMana()
	{
		this.currentMana = 0f;
		this.updateManaBar();
	}

	/// <summary>
	/// True for another unit with the same ID and star, never for this unit itself; the string
	/// overload does not exclude anything.
	/// </summary>
	public bool isEquivalent(runic r)
	{
		return this.star == r.star && this.runicID == r.runicID && !Equals(r);
	}

	public bool isEquivalent(string _runicID, int _star)
	{
		return this.star == _star && this.runicID == _runicID;
	}

	public void onAppliedPowerTo(power p, creature c)
	{
		if (this.inherentSkill != null)
		{
			this.inherentSkill.onAppliedPowerTo(p, c);
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			this.equipped1.appliedSkill.onAppliedPowerTo(p, c);
		}
	}

	public void applyPower(power p)
	{
		this.applyPower(p, true);
	}

	/// <summary>
	/// Powers that are not multiple-stacking merge through stackPower into every existing power
	/// with the same id. In that case the new object is neither added nor given an owner.
	/// Multiple-stacking powers are always added. With applyTrigger, the source's skills hear about
	/// the application.
	/// </summary>
	public void applyPower(power p, bool applyTrigger = true)
	{
		bool merged = false;
		if (p.stacktype != StackType.multiple)
		{
			foreach (power power in this.powers)
			{
				if (power.id == p.id)
				{
					merged = true;
					power.stackPower(p);
				}
			}
		}
		if (!merged || p.stacktype == StackType.multiple)
		{
			this.powers.Add(p);
			p.owner = this;
		}
		if (applyTrigger && p.source != null)
		{
			p.source.onAppliedPowerTo(p, this);
		}
	}

	/// <summary>
	/// Returns the live list, so callers see and change this unit's powers directly.
	/// </summary>
	public List<power> getPower()
	{
		return this.powers;
	}

	public bool hasPower(string pid)
	{
		foreach (power power in this.powers)
		{
			if (power.id == pid)
			{
				return true;
			}
		}
		return false;
	}

	public power findPowerByStr(string pid)
	{
		foreach (power power in this.powers)
		{
			if (power.id == pid)
			{
				return power;
			}
		}
		return null;
	}

	/// <summary>
	/// Matches are only queued here; they leave the list in removeExpiredPowers, at the end of the
	/// second.
	/// </summary>
	public void removePowerByStr(string pid)
	{
		foreach (power power in this.powers)
		{
			if (power.id == pid)
			{
				this.addPowerToRemove(power);
			}
		}
	}

	public void addPowerToRemove(power p)
	{
		this.powersToRemove.Add(p);
	}

	/// <summary>
	/// Each queued power is removed from the list and destroyed, then the queue is emptied.
	/// </summary>
	public void removeExpiredPowers()
	{
		foreach (power power in this.powersToRemove)
		{
			this.powers.Remove(power);
			UnityEngine.Object.Destroy(power);
		}
		this.powersToRemove.Clear();
	}

	/// <summary>
	/// The text prefab is configured and then spawned as a child 3 units above the unit at scale
	/// 0.2. maintainedText keeps the newest instance so generateKindText can append to it.
	/// </summary>
	public void generateAnimatedText(string prefix, string content, string postfix, Color color, float stayTime)
	{
		damageText.GetComponent<animatedText>().setDisplayValue(prefix, content, postfix, color);
		maintainedText = UnityEngine.Object.Instantiate<GameObject>(damageText, base.transform.position + new Vector3(0f, 3f, 0f), Quaternion.identity, base.transform);
		maintainedText.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		maintainedText.GetComponent<animatedText>().movingUp(stayTime);
	}

	/// <summary>
	/// True as soon as any of this unit's kinds allows merging it with only two copies.
	/// </summary>
	public bool canMergeBy2()
	{
		foreach (string key in this.runicKinds)
		{
			abstractKind kind = (abstractKind)playermanager.kindsList[key];
			if (kind != null && kind.canMergeBy2(this))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// After skills and kinds react to the kill, the unit gains 1 XP.
	/// </summary>
	public void onTakeDown(bool isBoss)
	{
		if (this.inherentSkill != null)
		{
			this.inherentSkill.onTakeDown();
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			this.equipped1.appliedSkill.onTakeDown();
		}
		foreach (string key in this.runicKinds)
		{
			abstractKind kind = (abstractKind)playermanager.kindsList[key];
			if (kind != null)
			{
				kind.onTakeDown(isBoss);
			}
		}
		this.gainXP(1f);
	}

	/// <summary>
	/// XP grows with log10 of the damage: 100 damage gives 0.3 XP, and anything up to 1 gives 0.1.
	/// A critical hit with the Scope relic adds one focus stack.
	/// </summary>
	public void onDamageDealt(float amount, Enemy taker = null, bool isCritical = false)
	{
		this.gainXP(0.1f + 0.1f * Mathf.Log10(Mathf.Max(amount, 1f)));
		playermanager.OnDamageDealt(amount);
		foreach (string key in this.runicKinds)
		{
			abstractKind kind = (abstractKind)playermanager.kindsList[key];
			if (kind != null)
			{
				kind.onDamageDealt(amount, this, taker, isCritical);
			}
		}
		if (isCritical && playermanager.hasRelic("Scope"))
		{
			power power = ScriptableObject.CreateInstance<focus>();
			power.stacks = 1;
			this.applyPower(power);
		}
		if (this.inherentSkill != null)
		{
			this.inherentSkill.onDamageDealt(amount, taker, isCritical);
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			this.equipped1.appliedSkill.onDamageDealt(amount, taker, isCritical);
		}
	}

	/// <summary>
	/// Uses the same XP formula as dealing damage. With the WarriorSoul relic, each hit taken makes
	/// a Warrior attack back at full attack, gaining mana.
	/// </summary>
	public void onDamageTaken(float amount)
	{
		this.gainXP(0.1f + 0.1f * Mathf.Log10(Mathf.Max(amount, 1f)));
		foreach (string key in this.runicKinds)
		{
			abstractKind kind = (abstractKind)playermanager.kindsList[key];
			if (kind != null)
			{
				kind.onDamageTaken(amount);
			}
		}
		if (this.hasKind("Warrior") && playermanager.hasRelic("WarriorSoul"))
		{
			this.attackAction(this.attack, this.getAttackModifier(), null, true, false, false, null, 0, 1f);
		}
	}

	/// <summary>
	/// Thresholds are cumulative. From required 10 and jump 10, level 1 sets required 20 and jump
	/// 11, and level 2 sets required 31 and jump 12.1. Base stats are rebuilt because level feeds
	/// haste.
	/// </summary>
	public void levelUp()
	{
		this.level++;
		this.baseXP = this.requiredXP;
		this.requiredXP += this.xpJump;
		this.xpJump *= this.xpJumpScaler;
		this.resetBaseStats();
	}

	/// <summary>
	/// Spawns the icon prefab under parent and fills it from targetData.
	/// </summary>
	public GameObject getIcon(Vector3 targetPosition, Transform parent)
	{
		GameObject icon = UnityEngine.Object.Instantiate<GameObject>(this.Icon, targetPosition, Quaternion.identity, parent);
		icon.GetComponent<iconManager>().setIconInfo(this.targetData);
		return icon;
	}

	/// <summary>
	/// Only the class slots are checked, so an applied race kind cannot make a healer.
	/// </summary>
	public bool isPriest()
	{
		foreach (string className in this.runicClass)
		{
			if (className == "Priest")
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each non-blank class name is looked up in the atlas kinds table; getRunicRace does the same
	/// for races.
	/// </summary>
	public List<abstractKind> getRunicClass()
	{
		List<abstractKind> kinds = new List<abstractKind>();
		foreach (string kindName in this.runicClass)
		{
			if (kindName != "")
			{
				kinds.Add((abstractKind)this.atlas.kindsAtlas[kindName]);
			}
		}
		return kinds;
	}

	public List<abstractKind> getRunicRace()
	{
		List<abstractKind> kinds = new List<abstractKind>();
		foreach (string kindName in this.runicRace)
		{
			if (kindName != "")
			{
				kinds.Add((abstractKind)this.atlas.kindsAtlas[kindName]);
			}
		}
		return kinds;
	}

	public List<abstractKind> getRunicAllKinds()
	{
		List<abstractKind> list = this.getRunicClass();
		list.AddRange(this.getRunicRace());
		return list;
	}

	/// <summary>
	/// A null kind is printed and treated as not owned.
	/// </summary>
	public bool hasKind(abstractKind k)
	{
		if (k == null)
		{
			MonoBehaviour.print("error: k is null");
			return false;
		}
		return this.hasKind(k.kindID);
	}

	/// <summary>
	/// Reads the class and race arrays directly, so a kind added by applyKind counts too.
	/// </summary>
	public bool hasKind(string kindID)
	{
		foreach (string className in this.runicClass)
		{
			if (className.Equals(kindID))
			{
				return true;
			}
		}
		foreach (string raceName in this.runicRace)
		{
			if (raceName.Equals(kindID))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only the Elemental kind adds a skill boost; every other unit gets 0.
	/// </summary>
	public float getSkillBoost()
	{
		float boost = 0f;
		if (this.hasKind("Elemental"))
		{
			abstractKind kind = (abstractKind)playermanager.kindsList["Elemental"];
			if (kind != null)
			{
				boost += kind.getSkillBoostAmount();
			}
		}
		return boost;
	}

	/// <summary>
	/// Kinds may scale the gain. currentXP is never reduced, so one large gain can cross several
	/// cumulative thresholds; the loop stops after 65536 levels in one call.
	/// </summary>
	public void gainXP(float amount)
	{
		if (playermanager == null)
		{
			playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
		}
		amount = playermanager.calcRunicXPGained(amount, runicKinds);
		this.currentXP += amount;
		int levelsGained = 0;
		while (this.currentXP >= this.requiredXP)
		{
			this.levelUp();
			levelsGained++;
			if (levelsGained >= 65536)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns to level 0 with the first threshold back at 10.
	/// </summary>
	public void resetXPLevel()
	{
		this.level = 0;
		this.currentXP = 0f;
		this.xpJump = 10f;
		this.requiredXP = 10f;
	}

	/// <summary>
	/// Unequips, leaves the cell and the owned list, then destroys the object; placedgrid must be
	/// set when this runs.
	/// </summary>
	public void removeRunic()
	{
		if (this.equipped1 != null)
		{
			this.equipped1.unEquipped();
		}
		this.placedgrid.loseObject(this);
		playermanager.ownedRunics.Remove(this);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public override void remove()
	{
		this.removeRunic();
	}

	/// <summary>
	/// Transfers a share of the other unit's XP: ratio 0.5 on 40 XP gives 20. The other unit is
	/// then either destroyed or reset to level 0.
	/// </summary>
	public void absorbXP(runic another, float ratio = 1f, bool destruct = false)
	{
		this.gainXP(another.currentXP * ratio);
		if (destruct)
		{
			another.removeRunic();
			return;
		}
		another.resetXPLevel();
	}

	/// <summary>
	/// The player manager decides whether the unit can be acquired before it is added.
	/// </summary>
	public override void acquiredByPlayer()
	{
		if (playermanager.checkCanAcquire(this))
		{
			playermanager.acquireRunic(this);
		}
	}

	/// <summary>
	/// Magnitude -1 removes and +1 reapplies the skills' cell effects. The inherent skill is called
	/// without a null check.
	/// </summary>
	public override void applyGridAffects(int magnitude)
	{
		this.inherentSkill.applyGridEffects(magnitude);
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			this.equipped1.appliedSkill.applyGridEffects(magnitude);
		}
	}

	/// <summary>
	/// Cell effects are lifted around the change so they are reapplied to the new stats. An empty
	/// slot always takes the item; an occupied slot only reports whether canStack accepts it, and
	/// the item is not stored here.
	/// </summary>
	public bool equip(abstractEquipment equipment)
	{
		this.applyGridAffects(-1);
		bool accepted = false;
		if (this.equipped1 != null)
		{
			accepted = this.equipped1.canStack(equipment);
		}
		else
		{
			this.equipped1 = equipment;
			equipment.equipToRunic(this);
			accepted = true;
		}
		if (accepted)
		{
			this.resetAllStats();
			if (this.equipped1.appliedSkill != null)
			{
				this.equipped1.appliedSkill.onApplyedToRunic();
			}
		}
		this.applyGridAffects(1);
		return accepted;
	}

	/// <summary>
	/// Describes this unit as equipment; baseMaxMana is truncated to an int, so -1 stays -1.
	/// </summary>
	public equipmentData getCorrespondingEquipmentData()
	{
		return new equipmentData(this.runicID, this.inherentSkillID, true, this.star, (int)this.baseMaxMana);
	}

	/// <summary>
	/// In simulation mode, the equipment object is spawned but the unit is kept.
	/// </summary>
	public GameObject sacrificeToEquipment(Vector3 position, bool isSimulation = false)
	{
		GameObject equipmentObject = UnityEngine.Object.Instantiate<GameObject>(this.equipment, position, Quaternion.identity);
		equipmentObject.GetComponent<abstractEquipment>().ed = this.getCorrespondingEquipmentData();
		if (!isSimulation)
		{
			this.removeRunic();
		}
		return equipmentObject;
	}

	public float getMaxHealth()
	{
		return this.health;
	}

	/// <summary>
	/// Lower tier sorts first; equal tiers fall back to a culture-sensitive runicID comparison.
	/// </summary>
	public int CompareTo(runic other)
	{
		if (this.tier != other.tier)
		{
			return this.tier.CompareTo(other.tier);
		}
		return this.runicID.CompareTo(other.runicID);
	}

	/// <summary>
	/// Unlike getAvalibility, &amp;= still queries every part after a refusal.
	/// </summary>
	public bool getAccessability()
	{
		bool accessible = true;
		foreach (power power in this.powers)
		{
			accessible &= power.getAccessability();
		}
		if (this.inherentSkill != null)
		{
			accessible &= this.inherentSkill.getAccessability();
		}
		if (this.equipped1 != null && this.equipped1.appliedSkill != null)
		{
			accessible &= this.equipped1.appliedSkill.getAccessability();
		}
		return accessible;
	}

	/// <summary>
	/// Builds a TextMeshPro sprite tag named after the kind, followed by its count. Unity's null
	/// check also treats a destroyed text as absent, so a new text is spawned in that case.
	/// </summary>
	public void generateKindText(abstractKind k)
	{
		string content = "<sprite=\"" + k.kindID + "\" index=0>";
		if (this.maintainedText == null)
		{
			this.generateAnimatedText("", content, " " + k.getCount().ToString(), Color.white, 1f);
			return;
		}
		this.maintainedText.GetComponent<animatedText>().addDisplayValue("\n" + content + " " + k.getCount().ToString(), Color.white);
	}

	/// <summary>
	/// A kind is added only into the empty third slot, only when it is not blank and not already
	/// present, and it also goes into the second race or class slot. isHealer is refreshed in every
	/// case.
	/// </summary>
	public void applyKind(string kindName, kindType type)
	{
		if (this.runicKinds[2] == "" && this.runicKinds[0] != kindName && this.runicKinds[1] != kindName && this.runicKinds[2] != kindName && kindName != "")
		{
			this.runicKinds[2] = kindName;
			this.hadAppliedKind = true;
			if (type == kindType.raceKind)
			{
				this.runicRace[1] = kindName;
			}
			else
			{
				this.runicClass[1] = kindName;
			}
		}
		this.isHealer = this.isPriest();
	}

	/// <summary>
	/// Blanks the applied slots only if applyKind ever filled them, then refreshes isHealer.
	/// </summary>
	public void clearAppliedKind()
	{
		if (this.hadAppliedKind)
		{
			this.runicKinds[2] = "";
			this.runicClass[1] = "";
			this.runicRace[1] = "";
		}
		this.isHealer = this.isPriest();
	}

	/// <summary>
	/// Shared number formatter for every stat breakdown line.
	/// </summary>
	public string tempUtilsToStr(float f)
	{
		return utils.floatToStr(f, true, false, false, 2);
	}

	/// <summary>
	/// Atlas value times the star factor; attack is the derived value from resetAttack.
	/// </summary>
	public float baseAttack = 1f;

	public float attack = 1f;

	public float attackMult = 1f;

	public float baseArmor = 1f;

	public float armor = 1f;

	public float armorMult = 1f;

	public float baseHealth = 10f;

	public float health = 10f;

	public float healthMult = 1f;

	/// <summary>
	/// May rise above health up to the overheal cap; resetMaxHealth rescales it by ratio.
	/// </summary>
	public float currentHealth = 10f;

	public bool isdead;

	public GameObject healthBar;

	public healthBarManager maintainedHealthBar;

	/// <summary>
	/// Range in tiles from the atlas; postRange is after bonuses, and actualRange is the world
	/// distance derived from it.
	/// </summary>
	public int range = 3;

	public float actualRange;

	public float postRange;

	public GameObject rangeIndicator;

	public float baseAttackSpeed = 1f;

	public float attackSpeed = 1f;

	public float attackSpeedMult = 1f;

	public float currentMana;

	/// <summary>
	/// -1 marks a unit with no mana skill: no regen, and an empty bar.
	/// </summary>
	public float baseMaxMana = -1f;

	public float maxMana = -1f;

	public GameObject ManaBar;

	public healthBarManager maintainedManaBar;

	public string runicID = "";

	public string runicName = "";

	public string inherentSkillID = "";

	/// <summary>
	/// The second slot of runicRace and runicClass is where applyKind writes an added kind.
	/// </summary>
	public string[] runicRace = new string[]
	{
		"race",
		""
	};

	public string[] runicClass = new string[]
	{
		"class",
		""
	};

	/// <summary>
	/// Three slots: atlas races and classes packed first, with the last open slot for applyKind.
	/// </summary>
	public string[] runicKinds = new string[]
	{
		"class",
		"race",
		"placeholder"
	};

	/// <summary>
	/// Six entries each; grantee entry 3 holds the extra-shot count used by attackAction.
	/// </summary>
	public float[] specialAttackChance = new float[6];

	public float[] baseSpecialAttackChance = new float[6];

	/// <summary>
	/// Factor entry 0 is shown in the UI as a percentage.
	/// </summary>
	public float[] specialAttackFactor = new float[]
	{
		120f,
		0f,
		0f,
		0f,
		0f,
		0f
	};

	public float[] baseSpecialAttackFactor = new float[]
	{
		120f,
		0f,
		0f,
		0f,
		0f,
		0f
	};

	public float[] specialAttackGrantee = new float[]
	{
		100f,
		0f,
		0f,
		0f,
		0f,
		0f
	};

	public string[] statsDescriptions = new string[]
	{
		"",
		"",
		"",
		"",
		"",
		""
	};

	public string[] specialAttacksDescriptions = new string[]
	{
		"",
		""
	};

	public float critFactor = 1f;

	public GameObject damageText;

	public GameObject frame;

	private GameObject maintainedText;

	[SerializeField]
	private GameObject correctScaleHolder;

	/// <summary>
	/// Time.time at which the next attack is allowed.
	/// </summary>
	private float nextAttackTime;

	public GameObject attackTarget;

	public runicsAtlas atlas;

	public skill inherentSkill;

	/// <summary>
	/// Seconds a dead unit waits before resurrect.
	/// </summary>
	private float resurrectTime = 99f;

	public TextMeshProUGUI resurrectTimer;

	public float baseHaste;

	public float haste;

	/// <summary>
	/// Powers queued for removal stay in powers until removeExpiredPowers runs.
	/// </summary>
	public List<power> powers = new List<power>();

	public ArrayList powersToRemove = new ArrayList();

	/// <summary>
	/// Bullet, heal and hitbox prefabs are configured in place before every spawn.
	/// </summary>
	public GameObject bullet;

	public GameObject healBullet;

	public GameObject targetlessBullet;

	public GameObject damageHitbox;

	public GameObject Icon;

	public runicData targetData;

	public int level;

	public float currentXP;

	public float baseXP;

	/// <summary>
	/// Total XP needed for the next level, not XP within the level.
	/// </summary>
	public float requiredXP = 10f;

	private float xpJump = 10f;

	private float xpJumpScaler = 1.1f;

	private float statsPercentagePerLevel = 1f;

	public bool isHealer;

	public GameObject healTarget;

	public abstractEquipment equipped1;

	public GameObject equipment;

	/// <summary>
	/// Equals attackSpeed/10 once the computed speed passes 10, otherwise 1.
	/// </summary>
	public float attackSpeedConversion = 1f;

	public bool starUped;

	public bool hadAppliedKind;

	/// <summary>
	/// Indexed by tier minus one; the sixth entry serves every tier above 5.
	/// </summary>
	public static Color[] qualityColors = new Color[]
	{
		Color.green,
		Color.red,
		new Color(0f, 1f, 1f),
		Color.yellow,
		new Color(1f, 0.49803922f, 0f),
		Color.black
	};

	/// <summary>
	/// Five entries, one fewer than qualityColors.
	/// </summary>
	public static string[] qualityColorStrings = new string[]
	{
		"#00FF31",
		"#FF0000",
		"#0062FF",
		"#FFFF00",
		"#FF7F00"
	};

	/// <summary>
	/// TextMeshPro sprite tags for a full star and a half star.
	/// </summary>
	public static string starString = "<sprite=\"star\" index=0 color=\"#FFEF00\">";

	public static string halfStarstring = "<sprite=\"starHalf\" index=0 color=\"#FFEF00\">";

	/// <summary>
	/// Each star above 1 doubles base attack, armor and health.
	/// </summary>
	public static float starUpMult = 2f;
}
