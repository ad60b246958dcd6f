using UnityEngine;

/// <summary>
/// The rune page: its slots, of which the first 3 + the tech tree's extra ones are open, and the
/// buffs of the runes placed in them.
/// </summary>
public class runePage : MonoBehaviour {
    public runeSlot[] allRuneSlots;
    public runePageBuffs allRuneBuff = new runePageBuffs();

    /// <summary>
    /// Opens the first count slots and hides the others.
    /// </summary>
    public void resetUnlockedSlots(int count) {
        for (int i = 0; i < allRuneSlots.Length; i++) {
            allRuneSlots[i].page = this;
            allRuneSlots[i].gameObject.SetActive(i < count);
        }
    }

    public void updateBuff() {
        allRuneBuff = new runePageBuffs();
        foreach (runeSlot rs in allRuneSlots) {
            if (rs.placedRune != null) {
                foreach (int e in rs.placedRune.runedata.entries) {
                    allRuneBuff.buffs[e] += rs.placedRune.runedata.calcEntryValue(e);
                }
            }
        }
        GameObject.Find("gameManager").GetComponent<uiManager>().updateRuneBuffDisplay(allRuneBuff);
    }
}
