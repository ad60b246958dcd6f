public class levelData {
    public levelData(float[] chance, float xpToNext) {
        this.chance = chance;
        this.xpToNext = xpToNext;
    }

    // chances for tier 1-6 runics appears when reroll on this level
    public float[] chance;
    public float xpToNext;
}
