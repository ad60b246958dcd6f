/*
 * Draggable equipment item that loads its sprite and skill from Resources, shows a hover tooltip
 * and glides toward a target point. It can be merged with a matching copy, equipped onto a runic,
 * or dropped on a sell grid. Start first copies any equipmentData into the fields, then
 * instantiates the skill prefab named by appliedSkillID as a child and sets its level. Mana passed
 * to regenMana fills toward maxMana; when it goes past it, useSkill clears the mana and activates
 * the skill. The object destroys itself on any frame where gameManager reports it is not in
 * battle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;


public class abstractEquipment : placeableObject, visible

{

    public string equipmentID = "";
    public string appliedSkillID = "";
    public skill appliedSkill;
    /// <summary>
    /// A value of -1 means the item has no mana requirement: regenMana then does nothing and the
    /// mana ring stays empty.
    /// </summary>
    public float maxMana = -1;
    public int level =1;
    /// <summary>
    /// canStack stops merging at this level; the shown skills' tables hold four entries, one for
    /// each level.
    /// </summary>
    public int maxLevel = 4;
    public runic owner;
    public float currentMana = 0;
    public Vector3 StartPosition = new Vector3(0, 0, 0);
    public bool equippedToRunic = false;
    public SpriteRenderer equipmentSprite;
    /// <summary>
    /// Chooses the sprite folder: runicResources when true, equipmentImages otherwise.
    /// </summary>
    public bool fromRunic = false;
    public equipmentData ed;
    public textDisplay hoveredFrame;
    /// <summary>
    /// When true, the next hovered frame fills and positions the tooltip once; it is set again when
    /// the hover ends or the level changes.
    /// </summary>
    public bool hoveredFrameNeedsReset=true;
    
    /// <summary>
    /// The zero vector means no glide is in progress; Update moves toward any other value and
    /// resets it to zero when the glide stops.
    /// </summary>
    public Vector3 glidePos = new Vector3(0,0,0);
    /// <summary>
    /// Upward speed added during a glide; Update lowers it by 3 per second on every frame, so the
    /// lift shrinks and later turns into a downward pull.
    /// </summary>
    private float yExtraGlide = 15;
    public Image manaRing;
    
    

    public void Start()
    {
        draggingAltitude = -0.4f;
        // Data from ed overwrites the inspector fields before the sprite and the skill below are
        // loaded from them.
        if(ed!=null)
        {
            applyEquipmentData(ed);
            
        }
        if(equipmentID!="")
        {
            if(fromRunic)
            {
                equipmentSprite.sprite = Resources.Load("runicResources/" + equipmentID,typeof(Sprite)) as Sprite;
            }
            else
            {
                print("equipmentImages/" + equipmentID);
                equipmentSprite.sprite = Resources.Load("equipmentImages/" + equipmentID, typeof(Sprite)) as Sprite;
            }
            
        }
        
        // When no prefab matches appliedSkillID, loadSkill is null and the item carries no skill.
        skill loadSkill = Resources.Load<skill>("skillsPrefab/" + appliedSkillID);
        if(loadSkill!=null)
        {
            // The skill is created as a child of this item and gets the item's current level.
            appliedSkill = Instantiate(loadSkill, transform.position, Quaternion.identity, transform);
            appliedSkill.skillID = appliedSkillID;
            appliedSkill.setLevel(level);
        }
        base.Start();
    }

    public void Update()
    {
        // Base per-frame handling runs only while the item is not on a runic.
        if (!equippedToRunic)
        {
            base.Update();
        }
        

        if(!gameManager.inBattle)
        {
            Destroy(gameObject);
        }
        // The tooltip shows only while the item is hovered and not being dragged; its text and
        // position are set once for each hover through hoveredFrameNeedsReset.
        if(hovered == true && isdragging==false && forceDragging == false)
        {
            hoveredFrame.gameObject.SetActive(true);
            
            if (hoveredFrameNeedsReset)
            {
                initializeHoveredFrame();
                shiftHoveredFrame();
                hoveredFrameNeedsReset = false;
            }

        }
        else
        {
            hoveredFrame.gameObject.SetActive(false);
            hoveredFrameNeedsReset = true;
        }
        yExtraGlide -= Time.deltaTime*3;
        // A glide continues only when the item is not dragged, not equipped, has a target at least
        // 0.01 away, and sits at y of -10 or above; in every other case glidePos is cleared, which
        // ends the glide.
        if (!isdragging&&!equippedToRunic&&glidePos != new Vector3(0, 0, 0) && utils.distanceFrom(transform.position, glidePos) >= 0.01f && transform.position.y>=-10)
        {
            
            // The step is 10 units per second, so a 1/60 s frame moves the item about 0.17 toward
            // the target.
            Vector3 posToReach = Vector3.MoveTowards(transform.position, glidePos, 10 * Time.deltaTime);
            posToReach.z = -0.2f;
            // The lift is added after MoveTowards, so the item arcs off the straight line; with
            // yExtraGlide at 15 and a 1/60 s frame it rises 0.25 that frame.
            posToReach.y += yExtraGlide*Time.deltaTime;
            transform.position = posToReach;
            
            
        }
        else
        {
           
            glidePos = new Vector3(0, 0, 0);
        }
    }

    public void initializeHoveredFrame()
    {
        // Without a skill the tooltip keeps whatever text it already had.
        if (appliedSkill==null)
        {
            return;
        }
        hoveredFrame.updateDisplay(appliedSkill.skillName, appliedSkill.skillDescription);
        hoveredFrame.GetComponentInParent<Canvas>().sortingLayerName = "UI";

    }
    public void shiftHoveredFrame()
    {
        Vector3 mousePos = Input.mousePosition;
        // The tooltip is placed on the side away from the cursor: a cursor on the right half moves
        // it to local x -6, and a cursor on the upper half moves it to local y -2.
        if (mousePos.x > Screen.width / 2)
        {
            // A duration of 0 snaps at once, and SetUpdate(true) makes the tween ignore
            // Time.timeScale.
            hoveredFrame.transform.DOLocalMoveX(-6, 0).SetUpdate(true);
        }
        else
        {
            hoveredFrame.transform.DOLocalMoveX(6, 0).SetUpdate(true);
        }
        if (mousePos.y > Screen.height / 2)
        {
            
            hoveredFrame.transform.DOLocalMoveY(-2, 0).SetUpdate(true);
        }
        else
        {
            hoveredFrame.transform.DOLocalMoveY(4, 0).SetUpdate(true);
        }


    }
    
    public void applyEquipmentData(equipmentData ed)
    {
        appliedSkillID = ed.skillid;
        equipmentID = ed.id;
        fromRunic = ed.isFromRunic;
        level = ed.level;
        // A manaReq of -1 leaves maxMana as it was, so a value set on the prefab is kept.
        if (ed.manaReq!=-1)
        {
            maxMana = ed.manaReq;
        }
    }

    public void regenMana(float amount)
    {
        // owner is read whenever a skill is attached, so it must be assigned before mana is given.
        if(appliedSkill!=null && owner.isdead==false && maxMana!=-1)
        {
            // While the skill is enchanting, the mana goes to furtherEnchant and the pool does not
            // grow.
            if (appliedSkill.isEnchanting)
            {
                appliedSkill.furtherEnchant(amount);
            }
            else
            {
                currentMana = currentMana + amount;
                // Only a total strictly above maxMana fires: with maxMana 100, going from 95 by 10
                // gives 105, which is clamped to 100 before useSkill; reaching exactly 100 waits
                // for the next call.
                if (currentMana > maxMana)
                {
                    currentMana = maxMana;
                    useSkill();
                }
                updateManaBar();
            }
        }
    }
    public void useSkill()
    {
        // With an invalid owner the method returns before loseMana, so mana stays full and the
        // next regenMana tries again.
        if(owner.getValidity()==false)
        {
            return;

        }
        loseMana();
        if (appliedSkill != null)
        {
            appliedSkill.activate();
        }
    }

    public void loseMana()
    {
        currentMana = 0;
        updateManaBar();
    }

    public void updateManaBar()
    {
        // appliedSkill is read here without a check, so a skill must be attached; passive skills
        // and items without a mana requirement show an empty ring, and the -1 case never reaches
        // the division.
        if(appliedSkill.type==SkillTriggerType.passive||maxMana==-1)
        {
            manaRing.fillAmount = 0;
        }
        else
        {
            // For example, 30 mana out of 120 fills a quarter of the ring.
            manaRing.fillAmount = currentMana/maxMana;
        }
        
        
    }

    public bool canStack(abstractEquipment e)
    {
        // A match needs the same equipmentID and this item below maxLevel; e's own level is
        // ignored, so merging a level 3 copy still adds only one level.
        if(e.equipmentID==equipmentID&&level<maxLevel)
        {
            level++;
            // e is consumed here; when false is returned, both items are left as they were.
            Destroy(e.gameObject);
            if (appliedSkill != null)
            {
                appliedSkill.setLevel(level);
            }
            hoveredFrameNeedsReset = true;
            return true;
        }
        else
        {
            return false;
        }
        
    }

    public override void startDragging()
    {
        // Equipped items cannot be dragged, and StartPosition records where a drag began.
        if(equippedToRunic)
        {
            return;
        }
        StartPosition = transform.position;
        base.startDragging();
    }

    public void equipToRunic(runic r)
    {
        owner = r;
        if (appliedSkill!=null) appliedSkill.Owner = r;
        equippedToRunic = true;
        // Scale is set before parenting with worldPositionStays true, so the item keeps a world
        // scale of 1 under the runic.
        transform.localScale = new Vector3(1, 1, 1);
        transform.SetParent(r.transform, true);
    }


    public void unEquipped()
    {
        transform.SetParent(null);
        equippedToRunic = false;
        transform.localScale = new Vector3(2, 2, 1);
        // The item returns to scale 2 and is shifted by one unit left and down; owner and the
        // skill's Owner are left as they were.
        transform.Translate(new Vector3(-1, -1, 0));
    }

    public override void endDragging()
    {
        if(equippedToRunic)
        {
            return;
        }
        // Grids are ranked by distance from the item, but a grid qualifies only if it contains
        // this drop point.
        Vector3 placePos = utils.mouse2World(theCamera, Input.mousePosition);
        if (inShopOrLibrary)
        {
            return;
        }
        // 100000 serves as the starting bound, so the first qualifying grid always replaces it.
        float minDistance = 100000;
        baseGrid minGrid = null;
        if (gamemanager.friendlyGrids != null)
        {
            foreach (baseGrid g in gamemanager.friendlyGrids)
            {
                float dis = g.distanceFrom(transform.position);
                // Only occupied grids qualify, because a drop here is meant for the runic standing
                // on the grid.
                if (dis < minDistance && g.placedObject!=null&&g.isOnGrid(placePos))
                {
                    minDistance = dis;
                    minGrid = g;

                }
            }
        }

        if (gamemanager.specGrids != null)
        {
            for (int i = 0; i < gamemanager.specGrids.GetLength(0); i++)
            {
                for (int j = 0; j < gamemanager.specGrids.GetLength(1); j++)
                {
                    float dis = gamemanager.specGrids[i, j].distanceFrom(transform.position);
                    if (dis < minDistance && gamemanager.specGrids[i, j].placedObject != null && gamemanager.specGrids[i, j].isOnGrid(placePos))
                    {
                        minDistance = dis;
                        minGrid = gamemanager.specGrids[i, j];

                    }
                }
            
            }
        }
        // The sell grid in specialGrids[0] is considered only when no occupied grid matched and it
        // can currently accept an item.
        sellGrid sg = (sellGrid)gamemanager.specialGrids[0];
        if(sg!=null&&minGrid==null &&sg.canPlace)
        {
            float dis = sg.distanceFrom(transform.position);
            if (dis < minDistance && sg.isOnGrid(placePos))
            {
                minDistance = dis;
                minGrid = sg;

            }
        }
        if (minGrid != null)
        {
            if (minGrid.placedObject != null)
            {
                runic ru;
                if (minGrid.placedObject.TryGetComponent<runic>(out ru))
                {
                    // If equip fails, the item stays where it was dropped; on success it snaps
                    // 1.12 left and down from the runic, at z -0.4.
                    if (ru.equip(this))
                    {
                        transform.position = new Vector3(ru.transform.position.x - 1.12f, ru.transform.position.y - 1.12f, -0.4f);
                    }
                }
                
            }
            else
            {
                // The grid loops above accept only occupied grids, so an empty target here can
                // only be the sell grid.
                if(minGrid is sellGrid)
                {
                    minGrid.acceptObject(this);
                }
                else{
                    print("warning: placed runic is null and not sold");
                }

                
            }
        }

        // Drag state is cleared for every drop that gets past the early returns above.
        isdragging = false;
        dragged = false;
        forceDragging = false;
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        // The icon prefab is created under parent, and iconManager receives this item to fill in
        // its details.
        GameObject icon = Instantiate(Resources.Load("UIResources/icon") as GameObject, targetPosition, Quaternion.identity, parent);
        icon.GetComponent<iconManager>().setIconInfo(this);
        
        return icon;
    }

    public void glide(Vector3 target)
    {
        // Update carries out the motion; passing the zero vector cancels the glide.
        glidePos = target;
    }
    
}
