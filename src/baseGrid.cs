/*
 * Represents one board cell. It holds at most one placeableObject, tints its mesh for terrain and
 * hover, and sends presses on refresh, craft and upgrade tiles to playermanager.gm. acceptObject
 * and loseObject work as a pair: each undoes the other's grid effects and population change.
 * Accepting also stamps the cell's kind onto a runic, refreshes the player's kinds list and shows
 * kind text for synergies that grew. The calc methods scale stats by statsBonus and terrain type.
 * Awake finds the player and game manager by object name, so both must exist in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;
using UnityEngine.Rendering;
using Excel;
using DG.Tweening;

public class baseGrid : MonoBehaviour
{
    /// <summary>
    /// Cell size in world units. isOnGrid tests against half of each value, and gridMeshCreate
    /// spaces clones by them.
    /// </summary>
    public float gridWidght;
    public float girdHeight;
    /// <summary>
    /// Start gives a mine visual to values -2 through 4. Values 0 to 4 also index
    /// runic.qualityColors for the tint. createFriendly writes these values at random.
    /// </summary>
    public int mineType = -1;
    public bool isHinder;
    public bool isValidGrid = true;
    public bool isFriendlyGrid = true;

    private Color[] qualityColors = new Color[]{Color.green, Color.red, Color.blue, Color.yellow, new Color(255, 127, 0)};
    /// <summary>
    /// Index order follows the trailing note. The calc methods below read indices 0 to 4.
    /// </summary>
    public float[] statsBonus = new float[] {1f,1f,1f,1f,1f,1f}; // attack, armor, health, range, atsp, ev
    
    public Color color;
    public Color baseColor;
    public Action OnClick;
    public Action OnHover;
    public Action OnExit;

    public bool selected;
    public bool isHovered;
    public bool isMouseHeld;
    public Vector3 anchor;

    /// <summary>
    /// Holds the single occupant. acceptObject and loseObject keep it and po.placedgrid in step.
    /// </summary>
    public placeableObject placedObject;
    public Sprite mineImage;
    public GameObject mineOnGrid;
    public GameObject mineOnGridLarge;
    public GameObject appliedKindMark;

    public GameObject maintainedMineOnGrid;

    public bool isSpecialGrid;
    public bool isShopGrid;
    public bool canPlace = true;
    /// <summary>
    /// An empty string means no kind. updateApplyKindVisual and acceptObject both test against it.
    /// </summary>
    public string kindApplied= "";

    public kindType kindAppliedType = kindType.raceKind;

    public playerManager playermanager;
    
    public int x;
    public int y;

    /// <summary>
    /// Selects both the terrain tint and stat multipliers and which game-manager call a release
    /// triggers.
    /// </summary>
    public specialGridType specialGridType;

    /// <summary>
    /// On water, a non-zero value turns the armor halving into a 1.5 boost.
    /// </summary>
    public int freeze;

    public Sprite appliedKindImage;
    public textDisplay hoveredFrame;
    public bool hoveredFrameNeedInitialize = true;
    /// <summary>
    /// Counts unscaled time, so the hover frame still appears while the game's timeScale is 0.
    /// </summary>
    public float hoveredTime = 0;

    public gameManager gamemanager;

    public float frenzyApplied = 0;

    /// <summary>
    /// Finding objects by name fails if they are absent. acceptObject repeats the player lookup
    /// when the field is null.
    /// </summary>
    public void Awake()
    {
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();

    }

    protected void Start()
    {
        hoveredFrameNeedInitialize = true;
        updateApplyKindVisual();
        anchor = gameObject.transform.position;
        if (mineType > -3 && mineType < 5)
        {
            // The path adds one to the type, so mineType 2 loads "textableImages/mine3".
            mineImage = Resources.Load("textableImages/mine" + (mineType + 1).ToString(), typeof(Sprite)) as Sprite;
        // Non-negative types tint every child sprite by quality. Negative types use white.
        if ( mineType >= 0 ) {
            maintainedMineOnGrid = Instantiate(mineOnGrid, transform);
            SpriteRenderer[] gems = maintainedMineOnGrid.GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0; j < gems.Length; j++)
            {
                SpriteRenderer gem = gems[j];
                gem.color = runic.qualityColors[mineType];
                gem.sprite = mineImage;
            }
        }else{
            maintainedMineOnGrid = Instantiate(mineOnGrid, transform);
            SpriteRenderer[] gems = maintainedMineOnGrid.GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0; j < gems.Length; j++)
            {
                SpriteRenderer gem = gems[j];
                gem.color = Color.white;
                gem.sprite = mineImage;
            }
        }
        }

        // Only valid friendly cells get a terrain tint. Others keep their material color.
        if (isValidGrid && isFriendlyGrid)
        {
            
            if (specialGridType == specialGridType.holy) { setGridColor(new Color(1, 1, 0)); }
            else if (specialGridType == specialGridType.lava) { setGridColor(new Color(1, 0, 0)); }
            else if (specialGridType == specialGridType.water) { setGridColor(new Color(0, 1, 1)); }
            else { setGridColor(new Color(0, 0.2549019607843137f, 0)); }
        }
        
        // Captured after the tint, so hover-exit and tempSetGridColor restore the terrain color
        // rather than the prefab's.
        baseColor = gameObject.GetComponent<MeshRenderer>().material.color;
    }

    protected void Update()
    {
        // Button 1 release is one of three places that clear the hold, alongside OnMouseUp and
        // OnMouseExit.
        if (Input.GetMouseButtonUp(1))
        {
            isMouseHeld = false;
        }

        if (isMouseHeld)
        {
            // While held on an upgrade tile, fHold runs every frame until the hold clears.
            if(specialGridType == specialGridType.upgradeGrid)
            {
                playermanager.gm.fHold();
            }
        }

        if (isHovered)
        {
            hoveredTime += Time.unscaledDeltaTime;
            // Nothing in this class clears hoveredFrameNeedInitialize. So after 1.5 s,
            // initializeHoveredFrame reruns every hovered frame, repositioning the frame with the
            // cursor.
            if (hoveredFrame != null && hoveredTime > 1.5f && hoveredFrameNeedInitialize)
            {
                initializeHoveredFrame();
            }
        }
        else {
            hoveredTime = 0;
            if (hoveredFrame != null)
            {
                hoveredFrame.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each call instantiates a new marker. The sprite comes from the Classes or Races folder
    /// depending on kindAppliedType.
    /// </summary>
    public void updateApplyKindVisual()
    {
        if (kindApplied != "")
        {
            if (kindAppliedType == kindType.classKind)
            {
                appliedKindImage = Resources.Load("kinds/Classes/" + kindApplied, typeof(Sprite)) as Sprite;
            }
            else
            {
                appliedKindImage = Resources.Load("kinds/Races/" + kindApplied, typeof(Sprite)) as Sprite;
            }
            GameObject appliedKindMarker = Instantiate(appliedKindMark, transform);
            appliedKindMarker.GetComponentInChildren<SpriteRenderer>().sprite = appliedKindImage;
        }
    }

    public void setGridColor(Color color)
    {
        gameObject.GetComponent<MeshRenderer>().material.color = color;
    }

    /// <summary>
    /// The restore runs after time seconds of scaled time, through WaitForSeconds. It always
    /// returns to baseColor, not to the color before this call.
    /// </summary>
    public void tempSetGridColor(Color color, float time)
    {
        gameObject.GetComponent<MeshRenderer>().material.color = color;

        StartCoroutine(setColorBack(time));
    }

    IEnumerator setColorBack(float time)
    {
        
        yield return new WaitForSeconds(time);
        gameObject.GetComponent<MeshRenderer>().material.color = baseColor;
    }

    /// <summary>
    /// A selected cell keeps its color through hover and exit.
    /// </summary>
    public void selectOrUnselect()
    {
        selected = !selected;

        
    }

    private void OnMouseDown()
    {
        // A press only counts when OnMouseOver accepted the hover, which means the pointer was not
        // over UI.
        if (isHovered)
        {
            isMouseHeld = true;
        }

        

    }

    private void OnMouseUp()
    {
        if (isHovered)
        {
            // Returning here skips the isMouseHeld reset below. The hold then clears on exit or on
            // a button 1 release in Update.
            if (specialGridType == specialGridType.none) { return; }
            if (specialGridType == specialGridType.refreshGrid) { playermanager.gm.refreshShop(false, null); }
            if (specialGridType == specialGridType.craftGrid) { playermanager.gm.gridCraft(); }

            if (specialGridType == specialGridType.upgradeGrid)
            {
                // Release over the tile calls fUp(true). Leaving while held calls fUp(false) in
                // OnMouseExit.
                playermanager.gm.fUp(true);
            }
            
        }
        isMouseHeld = false;
    }

    

    private void OnMouseOver()
    {
        // When a UI element sits under the pointer, the cell reports no hover, so clicks and the
        // hover frame go to the UI.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            isHovered = false;
            return;
        }
        isHovered = true;
        if (!selected)
        {
            setGridColor(Color.yellow);
        }
    }

    private void OnMouseExit()
    {

        if(isMouseHeld)
        {
            isMouseHeld = false;
            if (specialGridType == specialGridType.upgradeGrid)
            {
                playermanager.gm.fUp(false);
            }
        }

        isHovered = false;
        if (!selected)
        {
            setGridColor(baseColor);
        }
    }

    /// <summary>
    /// Zeroing z keeps depth unchanged when used with Translate. For example, a cell at (3,2,-0.1)
    /// and a point at (1,1,-0.5) give (2,1,0).
    /// </summary>
    public Vector3 distanceVector(Vector3 point)
    {
        Vector3 ret = transform.position - point;
        ret.z = 0;
        return ret;
    }

    public float distanceFrom(Vector3 point)
    {
        // Unlike distanceVector, this includes the z difference.
        return (transform.position - point).magnitude;
    }

    public virtual void acceptObject(placeableObject po)
    {
        if(placedObject == null)
        {
            po.transform.Translate(distanceVector(po.transform.position));
        }
        else
        {
            // The current occupant is forced into dragging and released through loseObject before
            // the new one moves in, so its grid effects and population are undone first.
            placedObject.ForceDragged();
            loseObject(placedObject);
            po.transform.Translate(distanceVector(po.transform.position));
        }
        placedObject = po;
        po.placedgrid = this;

        if(playermanager == null)
        {
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        if(isValidGrid)
        {
            
            // Paired with applyGridAffects(-1) in loseObject.
            po.applyGridAffects(1);
            if (po is runic)
            {
                ((runic)po).clearAppliedKind();
                if (kindApplied != "")
                {
                    ((runic)po).applyKind(kindApplied, kindAppliedType);
                }
            }
        }
        
        // This snapshot from before updateKindsList is compared below to find which kinds gained
        // members.
        var kindsBeforeUpdate = utils.DeepCopyHashtable(playermanager.kindsList);

        // Shop cells skip the kinds recount, so shop items don't count toward synergies.
        if (isShopGrid == false)
        {
            playermanager.updateKindsList();
        }
        if(isValidGrid)
        {
            // The population +1 here mirrors the -1 in loseObject for valid cells.
            po.resetBaseStats();
            playermanager.shiftCurrentPopulation(1);

            if(!playermanager.doneTutorial)
            {
                // Each check advances the narrative once, when the tutorial state and the board
                // condition both match.
                if (playermanager.tutorialState == 8 + gameManager.statusPrefix && playermanager.currentPopulation == 2)
                {
                    playermanager.narrativeStep();
                }
                if (playermanager.tutorialState == 60 + gameManager.statusPrefix && ((abstractKind)playermanager.kindsList["Ocean"]).kindLevel >= 1)
                {
                    playermanager.narrativeStep();
                }
            }

            // For each kind of the placed runic, every owned runic on a valid cell with that kind
            // shows kind text if the kind is active and its count rose. For example, a count going
            // from 2 to 3 shows text, and an unchanged 3 shows none. A kind missing before also
            // counts as grown.
            if (po is runic){
                foreach (string kind in ((runic)po).runicKinds)
                {
                    abstractKind universalAbsKind = (abstractKind)playermanager.kindsList[kind];
                    abstractKind previousAbsKind = (abstractKind)kindsBeforeUpdate[kind];
                    if (universalAbsKind != null)
                    {
                        foreach (runic r in playermanager.ownedRunics)
                        {
                            if (r.placedgrid != null && r.placedgrid.isValidGrid && r.hasKind(universalAbsKind))
                            {
                                if (universalAbsKind.activated())
                                {
                                    if (previousAbsKind == null || universalAbsKind.getCount() > previousAbsKind.getCount())
                                    {
                                        r.generateKindText(universalAbsKind);
                                    }
                                }
                                

                            }                            
                        }
                    }
                }
            }    
        }
        // During battle, every owned runic recomputes stats at once, so the move takes effect
        // immediately.
        if (gameManager.inBattle)
        {
            foreach(var a in playermanager.ownedRunics)
            {
                ((runic)a).resetAllStats();
            }
        }
    }
    
    
    /// <summary>
    /// An object that isn't the occupant is ignored, but the method still returns true. Subclasses
    /// return false to keep an object in place.
    /// </summary>
    public virtual bool loseObject(placeableObject po)
    {
        if(po.Equals(placedObject))
        {
            if(isValidGrid)
            {
                po.applyGridAffects(-1);
                playermanager.shiftCurrentPopulation(-1);
            }
            placedObject = null;
        }
        return true;
    }

    

    public bool isOnGrid(Vector3 pos)
    {
        // Bounds are inclusive and z is ignored. With a width of 3, a point 1.5 from the center in
        // x is inside, and 1.51 is outside.
        if (Mathf.Abs(pos.x - transform.position.x) > gridWidght / 2)
        {
            return false;
        }
        if (Mathf.Abs(pos.y - transform.position.y) > girdHeight / 2)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A magnitude of +1 adds a bonus and -1 removes it. Only the overlapping indices change. For
    /// example, attack 1.2 with delta 0.2 and magnitude -1 becomes 1.0.
    /// </summary>
    public void editStatsBonus(float[] delta, int magnitude)
    {
        for(int i = 0; i < Mathf.Min(delta.Length, statsBonus.Length); i++)
        {
            statsBonus[i] += delta[i] * magnitude;
        }
    }

    /// <summary>
    /// Returns a bare multiplier, not a scaled stat. On lava, statsBonus[0] of 1.2 gives 1.2 × 1.35
    /// = 1.62.
    /// </summary>
    public float calcAttackMult()
    {
        float specialStatsBonus = 1;
        if (specialGridType == specialGridType.lava) { specialStatsBonus *= 1.35f; }

        return statsBonus[0] * specialStatsBonus;
        
    }

    /// <summary>
    /// On water, armor is halved unless the cell is frozen or the runic has the Ocean kind, in
    /// which case it gains 1.5. A null runic counts as not Ocean. For example, armor 10 with bonus
    /// 1 gives 5 or 15.
    /// </summary>
    public float calcArmorMult(float armor, runic r = null)
    {
        float specialStatsBonus = 1;
        if (specialGridType == specialGridType.water) {
            if(freeze == 0 && (r == null || !r.hasKind("Ocean"))) { specialStatsBonus *= 0.5f; }
            else specialStatsBonus *= 1.5f;
        }
        return armor * statsBonus[1] * specialStatsBonus;
    }

    public float calcHealthMult(float health)
    {
        float specialStatsBonus = 1;
        // Holy cells scale health by 1.35, so 100 becomes 135 at bonus 1.
        if (specialGridType == specialGridType.holy) { specialStatsBonus *= 1.35f; }
        return health * statsBonus[2] * specialStatsBonus;
    }

    public float calcRangeMult(float range)
    {
        return range * statsBonus[3];
    }

    public float calcAttackSpeedMult(float atsp)
    {
        return atsp * statsBonus[4];
    }

    public void initializeHoveredFrame()
    {

        // Only special cells with a frame show one. The text comes from
        // runicsAtlas.gridsTextAtlas, keyed by the enum name.
        if(specialGridType != specialGridType.none && hoveredFrame != null)
        {
            hoveredFrame.gameObject.SetActive(true);
            shiftHoveredFrame();
            description text = (description)runicsAtlas.gridsTextAtlas[specialGridType.ToString()];
            hoveredFrame.updateDisplay(text.name, text.simple_description);

            hoveredFrame.GetComponentInParent<Canvas>().sortingLayerName = "UI";
            
        }
        
    }

    /// <summary>
    /// Puts the frame on the side opposite the cursor's screen half. For example, a cursor in the
    /// upper right gives local (-6,-4). Zero-length tweens with SetUpdate(true) apply immediately,
    /// even when timeScale is 0.
    /// </summary>
    public void shiftHoveredFrame()
    {
        Vector3 cursorPos = Input.mousePosition;
        if (cursorPos.x > Screen.width/2)
        {
            hoveredFrame.transform.DOLocalMoveX(-6, 0).SetUpdate(true);
        }
        else
        {
            hoveredFrame.transform.DOLocalMoveX(6, 0).SetUpdate(true);
        }
        if (cursorPos.y > Screen.height / 2)
        {
            hoveredFrame.transform.DOLocalMoveY(-4, 0).SetUpdate(true);
        }
        else
        {
            hoveredFrame.transform.DOLocalMoveY(4, 0).SetUpdate(true);
        }

    }
}
