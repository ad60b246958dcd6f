/*
 * Implements a draggable board piece that tints its icon on hover and selection, follows the mouse
 * while dragged, and on release snaps into the nearest eligible grid slot. Start finds the manager
 * objects by scene name, and the other methods rely on those references. A drag begins from
 * OnMouseDown, simulateOnMouseDown or ForceDragged, which first record the press position and
 * screen origin that Update uses to move the piece. endDragging then scans the friendly, spec and
 * special grids and hands the piece to the winning slot through acceptObject. Selection clears
 * other selections first and may advance the tutorial; pricing and grid-icon helpers sit
 * alongside.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class placeableObject : MonoBehaviour
{
    public GameObject iconImage;
    public bool selected;
    public bool hovered;
    public Color basecolor;
    public bool isdragging;
    public bool dragged;
    public bool forceDragging;
    public bool forceShift;
    /// <summary>
    /// Copied from the grid's isValidGrid at the moment the piece is lifted out of it, and not
    /// reset on drop.
    /// </summary>
    public bool leftGridValidity;

    /// <summary>
    /// Screen-space mouse position at drag start; Update subtracts it from the current mouse
    /// position to get the drag offset.
    /// </summary>
    protected Vector3 mousePos;
    /// <summary>
    /// Screen position of the piece at drag start, with z taken from draggingAltitude.
    /// </summary>
    protected Vector3 oriScreenPos;
    public Camera theCamera;

    public GameObject gm;
    public gameManager gamemanager;
    public playerManager playermanager;
    public uiManager uimanager;
    public baseGrid placedgrid;
    public int tier = 1;
    public int star = 1;
    public static float starUpMult = 2f;
    public bool draggedOutSuccessful = true;
    public float draggingAltitude = -0.3f;
    public string objectName = "";
    public GameObject objectImage;
    public bool inShopOrLibrary;
    Vector3 offset;

    protected void Start()
    {
        // basecolor is the colour that unselect and OnMouseExit restore. If GameObject.Find misses
        // a name below, it returns null and the following GetComponent call throws.
        basecolor = iconImage.GetComponent<SpriteRenderer>().color;
        gm = GameObject.Find("gameManager");
        uimanager = gm.GetComponent<uiManager>();
        theCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        gamemanager = gm.GetComponent<gameManager>();
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }
    // Update is called once per frame
    protected void Update()
    {
        if (isdragging)
        {
            // Example: a press at (100,200) and a current mouse at (130,180) give diff (30,-20,0).
            // Adding this to oriScreenPos keeps its z, so ScreenToWorldPoint places the piece at
            // the same depth.
            Vector3 diff = Input.mousePosition - mousePos;
            dragged = true;
            // dragged stays false only while the mouse has not moved and the drag is not forced.
            // endDragging uses dragged to decide whether an occupied slot under the cursor may be
            // chosen.
            if (Mathf.Abs(diff.x) < 0.001 && Mathf.Abs(diff.y) < 0.00001 && !forceDragging)
            {
                dragged = false;
            }

            Vector3 curScreenPoint = oriScreenPos + diff;
            Vector3 curPosition = theCamera.ScreenToWorldPoint(curScreenPoint);
            transform.position = curPosition;
        }
        var underMouse = EventSystem.current.IsPointerOverGameObject();
        // A left release ends the drag only while the cursor is over this piece and it is outside
        // the shop or library.
        if (Input.GetMouseButtonUp(0) && !inShopOrLibrary && hovered)
        {
            if (isdragging || forceDragging)
            {
                endDragging();
            }
        }
        // A right release ends any drag whether or not the piece is hovered.
        if (Input.GetMouseButtonUp(1) && isdragging)
        {
            endDragging();
        }

        // Because this check is separate, a right release over a dragged piece both drops it and
        // toggles its selection.
        if (hovered && Input.GetMouseButtonUp(1))
        {
            selectOrUnselect();
        }
    }

    public virtual void setImage()
    {
        return;
    }

    public virtual void selectOrUnselect()
    {
        // The state is saved first because the loops below can unselect this piece too, if it is
        // an owned runic or sits in a shop grid. Without the saved copy, the toggle would always
        // select.
        bool isSelected = selected;
        // first cancel choosing of all other stuffs
        foreach (runic r in playermanager.ownedRunics)
        {
            if (r.selected)
            {
                r.unselect();
            }
        }
        // Every piece in a shop grid is unselected, whether it was selected or not.
        foreach (baseGrid g in gamemanager.shopGrids)
        {
            if (g.placedObject != null)
            {
                g.placedObject.unselect();
            }
        }
        if (!isSelected)
        {
            select();
        }
        else
        {
            unselect();
        }
    }
    public virtual void unselect()
    {
        selected = false;
        iconImage.GetComponent<SpriteRenderer>().color = basecolor;
    }
    public virtual void select()
    {
        // Picking a piece advances the tutorial only at these states. The general states need
        // doneTutorial false, and some states also need a specific runicID. State 41 with
        // "Skeleton Archer" advances even after the tutorial is done. A piece that is not a runic
        // has no runicID and matches none of those checks.
        if (((playermanager.tutorialState == (10 + gameManager.statusPrefix)) || (playermanager.tutorialState == (17 + gameManager.statusPrefix) && (this as runic)?.runicID == "FrostElemental") || (playermanager.tutorialState == (33 + gameManager.statusPrefix) && (this as runic)?.runicID == "Skeleton Archer") || (playermanager.tutorialState == (38 + gameManager.statusPrefix) && (this as runic)?.runicID == "Engineer") || playermanager.tutorialState == (26 + gameManager.statusPrefix)) && !playermanager.doneTutorial
            || (playermanager.tutorialState == (41 + gameManager.statusPrefix)) && (this as runic)?.runicID == "Skeleton Archer"
            )
        {
            playermanager.narrativeStep();
        }
        selected = true;
        iconImage.GetComponent<SpriteRenderer>().color = Color.grey;
    }

    // simulating onmousedown
    public virtual void simulateOnMouseDown()
    {
        mousePos = Input.mousePosition;
        oriScreenPos = theCamera.WorldToScreenPoint(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, draggingAltitude));
        bool released = true;
        if (placedgrid != null)
        {
            // The grid may refuse to let the piece go. In that case only mousePos and oriScreenPos
            // have changed.
            released = placedgrid.loseObject(this);
        }
        if (!released) { return; }
        if (placedgrid != null)
        {
            leftGridValidity = placedgrid.isValidGrid;
        }
        // The piece belongs to no grid until endDragging hands it to one.
        placedgrid = null;
        startDragging();
    }
    public virtual void OnMouseDown()
    {
        var underMouse = EventSystem.current.IsPointerOverGameObject();
        // While any piece is force-dragged, clicks on other pieces are ignored.
        if (gamemanager.isForceDragging)
        {
            return;
        }
        mousePos = Input.mousePosition;
        oriScreenPos = theCamera.WorldToScreenPoint(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, draggingAltitude));
        bool released = true;
        if (placedgrid != null)
        {
            released = placedgrid.loseObject(this);
        }
        if (!released) { return; }
        if (placedgrid != null)
        {
            leftGridValidity = placedgrid.isValidGrid;
        }
        placedgrid = null;
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            // forceShift is cleared again in endDragging.
            forceShift = true;
        }
        startDragging();
    }
    public virtual void startDragging()
    {
        // Callers have already released the piece from its grid before this check returns.
        if (inShopOrLibrary)
        {
            return;
        }
        isdragging = true;
        transform.position = new Vector3(transform.position.x, transform.position.y, draggingAltitude);
        gamemanager.isDraggingObject = true;
    }

    public virtual void endDragging()
    {
        // World-space cursor position, used by the isOnGrid checks below.
        Vector3 mousePos = utils.mouse2World(theCamera, Input.mousePosition);
        if (inShopOrLibrary)
        {
            return;
        }
        // A slot wins if it is nearer than the best so far and is either empty or, when the piece
        // actually moved, under the cursor. Because minDist is shared by all three grid groups,
        // the nearest qualifying slot overall wins; with the strict comparison, the earlier slot
        // keeps a tie.
        float minDist = 100000;
        baseGrid selectedGrid = null;
        var friendly = gamemanager.friendlyGrids;
        if (friendly != null)
        {
            foreach (baseGrid gr in friendly)
            {
                float dist = gr.distanceFrom(transform.position);
                if (dist < minDist)
                {
                    if (gr.placedObject == null || (dragged && gr.isOnGrid(mousePos)))
                    {
                        minDist = dist;
                        selectedGrid = gr;
                    }
                }
            }
        }
        var specs = gamemanager.specGrids;
        if (specs != null)
        {
            // specGrids is a two-dimensional array walked by rows and columns.
            for (int i = 0; i < specs.GetLength(0); i++)
            {
                for (int j = 0; j < specs.GetLength(1); j++)
                {
                    float dist = specs[i, j].distanceFrom(transform.position);
                    if (dist < minDist)
                    {
                        if (specs[i, j].placedObject == null || (dragged && specs[i, j].isOnGrid(mousePos)))
                        {
                            minDist = dist;
                            selectedGrid = specs[i, j];
                        }
                    }
                }
            }
        }
        var specials = gamemanager.specialGrids;
        if (specials != null)
        {
            for (int i = 0; i < specials.Count; i++)
            {
                // Special slots must allow placement and lie under the cursor, even when empty.
                if (specials[i] != null && specials[i].canPlace)
                {
                    float dist = specials[i].distanceFrom(transform.position);
                    if (dist < minDist && specials[i].isOnGrid(mousePos))
                    {
                        minDist = dist;
                        selectedGrid = specials[i];
                    }
                }
            }
        }
        // If no slot qualifies, the piece drops where it was released. The force-drag lock is
        // lifted either way; a piece displaced from the chosen slot sets it again.
        gamemanager.isForceDragging = false;
        if (selectedGrid != null)
        {
            gamemanager.isForceDragging = false;
            gamemanager.isDraggingObject = false;
            selectedGrid.acceptObject(this);
        }
        // Drag state is reset whether or not a slot took the piece, and z returns to -0.2.
        isdragging = false;
        dragged = false;
        forceDragging = false;
        forceShift = false;
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.2f);
    }
    public void OnMouseUp()
    {
    }
    /// <summary>
    /// The grey hover tint is applied only when unselected, so the grey selection tint is
    /// unaffected when the cursor leaves.
    /// </summary>
    public void OnMouseOver()
    {
        hovered = true;
        if (!selected)
        {
            iconImage.GetComponent<SpriteRenderer>().color = Color.grey;
        }
    }
    public void OnMouseExit()
    {
        hovered = false;
        if (!selected)
        {
            iconImage.GetComponent<SpriteRenderer>().color = basecolor;
        }
    }
    public Vector3 getPosition()
    {
        return transform.position;
    }
    /// <summary>
    /// The piece jumps to the cursor and drags without a press. gamemanager.isForceDragging blocks
    /// OnMouseDown on other pieces until this one is dropped.
    /// </summary>
    public void ForceDragged()
    {
        // The local mousePos is the world-space cursor, while the field set below keeps the screen
        // position.
        Vector3 mousePos = utils.mouse2World(theCamera, Input.mousePosition);
        mousePos.z = draggingAltitude;
        gameObject.transform.position = mousePos;
        this.mousePos = Input.mousePosition;
        // The origin is taken after the jump, so Update's diff starts at zero and the piece stays
        // under the cursor.
        oriScreenPos = theCamera.WorldToScreenPoint(gameObject.transform.position);
        forceDragging = true;
        // The lock and forceDragging are set even if startDragging returns early for a shop or
        // library piece.
        gamemanager.isForceDragging = true;
        startDragging();
        dragged = true;
    }

    public int calculatePrice()
    {
        // (tier+1)^2 as an integer: tier 1 gives 4, tier 2 gives 9.
        return (int)(Mathf.Pow(tier + 1, 2));
    }
    public float calculateSellPrice()
    {
        // (tier+1)^2 * 3^(star-1) - 1
        if (this is runic)
        {
            // Example: tier 1, star 2 gives 4*3 = 12. A Note relic with xAmount 2.5 subtracts 2
            // after truncation, and the final -1 gives 9. Pieces that are not runics sell for a
            // flat 10.
            float price = Mathf.Pow(tier + 1, 2) * Mathf.Pow(3, star - 1);
            relicBonus noteRelic = playermanager.getRelic("Note");
            if (noteRelic != null)
            {
                price -= (int)noteRelic.xAmount;
            }
            return price - 1;
        }
        return 10;
    }
    public virtual void acquiredByPlayer()
    {
        return;
    }
    public virtual void applyGridAffects(int magnitude)
    {
        return;
    }
    public virtual void resetBaseStats()
    {
        return;
    }
    public virtual void remove()
    {
        Destroy(gameObject);
    }

    public List<gridIconInfomation> getGridSpecialness()
    {
        List<gridIconInfomation> ret = new List<gridIconInfomation>();
        // placedgrid must be set; mineType -2 gives a white "mine0" icon.
        if (placedgrid.mineType == -2)
        {
            Sprite img = placedgrid.mineImage;
            ret.Add(new gridIconInfomation("mine0", Color.white, img, ""));
        }
        else if (placedgrid.mineType >= 0 && placedgrid.mineType <= 4)
        {
            // For mineType 0 to 4 the label is one-based, so mineType 2 gives "mine3" tinted with
            // qualityColors[2]. Other mineType values add no mine icon.
            int m = placedgrid.mineType;
            Sprite img = placedgrid.mineImage;
            ret.Add(new gridIconInfomation("mine" + (m + 1).ToString(), runic.qualityColors[m], img, ""));
        }
        if (placedgrid.specialGridType != specialGridType.none)
        {
            ret.Add(new gridIconInfomation(placedgrid.specialGridType.ToString(), placedgrid.baseColor, null, ""));
        }
        // A kind mark is added whenever kindApplied is non-empty, and its text goes into the icon
        // info.
        if (placedgrid.kindApplied != "")
        {
            ret.Add(new gridIconInfomation("mark", Color.white, placedgrid.appliedKindImage, placedgrid.kindApplied));
        }
        return ret;
    }
}
