/*
 * Plain record of a run's results; every counter starts at zero, and minesEarned has five entries.
 */
using UnityEngine;

public class stats {
    public float damageDealt;
    public float enemiesKilled;
    public float soulsEarned;
    public float[] minesEarned;
    public int starsEarned;
    public int maxStar;
    public int maxWave;

    public stats()
    {
        damageDealt = 0;
        enemiesKilled = 0;
        soulsEarned = 0;
        minesEarned = new float[5];
        starsEarned = 0;
        maxStar = 0;
        maxWave = 0;
    }
}
