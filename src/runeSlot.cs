using UnityEngine;

/// <summary>
/// One slot of the rune page. The rune placed here is equipped: its data records the slot's place
/// in page.allRuneSlots, counted from 1.
/// </summary>
public class runeSlot : MonoBehaviour {
    public rune placedRune;
    public runePage page;

    public void acceptRune(rune r) {
        // A slot holds one rune; the one already here goes back to the bag.
        if (placedRune != null) {
            placedRune.putBack();
        }
        r.transform.SetParent(transform);
        r.transform.position = new Vector3(transform.position.x, transform.position.y, r.transform.position.z);
        placedRune = r;
        r.runedata.equipped = System.Array.IndexOf(page.allRuneSlots, this) + 1;
        page.updateBuff();
    }

    public void releaseRune() {
        placedRune.runedata.equipped = 0;
        placedRune = null;
        page.updateBuff();
    }
}
