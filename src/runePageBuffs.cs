/// <summary>
/// The sums of the entries of the runes on the rune page, by runeEntriesTextAtlas key: 0 attack %,
/// 1 attack speed %, 2 crit chance, 3 crit factor, 4 range %, 6 health %, 7 armor %, 8 damage
/// reduction %, 11 cash %, 12 soul %, 13 cash per wave, 14 soul per wave, 15 XP %, 16 mining %.
/// </summary>
public class runePageBuffs {
    public float[] buffs = new float[17];
}
