using UnityEngine;

/// <summary>
/// A rune on the rune page (the itemPanel.rune prefab). It is dragged like any placeableObject, out
/// of the bag or out of its slot, and dropped into the nearest open slot.
/// </summary>
public class rune : placeableObject {
    public runeData runedata;

    public float calcUpgradeCost() {
        return runedata.calcUpgradeCost();
    }

    public float calcShatterGain(float factor) {
        return runedata.calcShatterGain(factor);
    }

    public void upgrade() {
        runedata.upgrade();
    }

    public void shatter(float factor) {
        leaveSlot();
        uimanager.unselectRune(this);
        runedata.shatter(factor);
        Destroy(gameObject);
    }

    /// <summary>
    /// Unequips the rune and returns it to the bag as a draggable item.
    /// </summary>
    public void putBack() {
        leaveSlot();
        uimanager.unselectRune(this);
        uimanager.ownedRunesDisplayPanel.getItem(runedata, true);
        Destroy(gameObject);
    }

    /// <summary>
    /// A rune is not on the board, so selecting it leaves the board's pieces (and the shop, which
    /// is null before the first battle) alone.
    /// </summary>
    public override void selectOrUnselect() {
        if (selected) {
            unselect();
        } else {
            select();
        }
    }

    public override void select() {
        base.select();
        uimanager.selectRune(this);
    }

    public override void unselect() {
        base.unselect();
        uimanager.unselectRune(this);
    }

    public override void startDragging() {
        leaveSlot();
        base.startDragging();
    }

    public override void endDragging() {
        float minDist = 100000;
        runeSlot selectedSlot = null;
        foreach (runeSlot rs in playermanager.ownedRunePage.allRuneSlots) {
            float dist = (rs.transform.position - transform.position).magnitude;
            if (rs.gameObject.activeSelf && dist < minDist) {
                minDist = dist;
                selectedSlot = rs;
            }
        }
        isdragging = false;
        dragged = false;
        forceDragging = false;
        forceShift = false;
        gamemanager.isDraggingObject = false;
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.2f);
        selectedSlot.acceptRune(this);
    }

    void leaveSlot() {
        if (runedata.equipped > 0) {
            playermanager.ownedRunePage.allRuneSlots[runedata.equipped - 1].releaseRune();
        }
    }
}
