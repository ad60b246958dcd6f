/*
 * Runs the wave cycle. waveStart starts the waveCoolDown coroutine, which ticks every 0.1 s and
 * spawns enemies, either by random rolls against a spawn-rate budget or from a scripted
 * waveSpecifier. After the timer it may spawn a boss, then starts waveBuffer. waveBuffer waits,
 * scales enemy stats in waveEnd and starts the next wave. waveRoutine holds the current coroutine
 * so gameEnd can stop it. gameStart sets the base stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Describes a scripted wave. The enemies, spawnTime and spawnPos arrays are read by the same entry
/// index. spawnTime counts 0.1 s ticks, and at most one entry fires per tick on an exact match, so
/// times must strictly increase for every entry to fire.
/// </summary>
public class waveSpecifier {
    public float duration;
    public float buffer;
    public int[] enemies;
    public int[] spawnTime;
    public int[] spawnPos;
    public bool toContinue;

    public waveSpecifier(float duration, float buffer, int[] enemies, int[] spawnTime, int[] spawnPos, bool toContinue) {
        this.duration = duration;
        this.buffer = buffer;
        this.enemies = enemies;
        this.spawnTime = spawnTime;
        this.spawnPos = spawnPos;
        this.toContinue = toContinue;
    }
}

public class waveManager : MonoBehaviour {
    public GameObject[] enemy;
    public GameObject bossEnemy;
    public float waveTime;
    /// <summary>
    /// Static, so every instance shares the wave count.
    /// </summary>
    public static int waveNumber;
    private float waveAttack;
    private float waveHealth;
    public float waveCash = 1f;
    public int spawnrate;
    public int actualSpawnRate;
    /// <summary>
    /// Also caps live enemies at five times this value, which is 80.
    /// </summary>
    private int basespawnrate = 16;
    private float maxWaveTime = 20f;
    public int bossPeriod = 10;
    public float waveDifficulty = 1f;

    [SerializeField]
    public List<GameObject> entrances;
    
    private gameManager gm;
    private Coroutine waveRoutine;
    private uiManager ui;
    // Start is called before the first frame update
    void Start() {
        gm = gameObject.GetComponent<gameManager>();
        ui = gameObject.GetComponent<uiManager>();
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void waveStart(waveSpecifier ws = null) {
        waveNumber += 1;    
        gm.startOfWave();
        // The coroutine runs up to its first WaitForSeconds before returning, so spawnrate is set
        // below before any spawn roll happens.
        waveRoutine = StartCoroutine(waveCoolDown(ws));
        spawnrate = calcActualSpawnRate();
        actualSpawnRate = spawnrate;
        updateWaveInfoOnUI();
    }

    public void updateWaveInfoOnUI() {
        ui.updateWaveInfo(this);
    }

    public GameObject spawnBoss() {
        // The boss always uses entrance 2, so at least three entrances are needed. Stats are
        // written onto the object passed to spawnEnemy.
        bossEnemy.GetComponent<Enemy>().rowAt = 2;
        bossEnemy.GetComponent<Enemy>().attack = getWaveAttack();
        bossEnemy.GetComponent<Enemy>().health = getWaveHealth();
        bossEnemy.GetComponent<Enemy>().givenCash = waveCash;
        bossEnemy.GetComponent<Enemy>().fromWave = waveNumber;
        return entrances[2].GetComponent<entranceManager>().spawnEnemy(bossEnemy);
    }

    public GameObject spawn(GameObject spawner, GameObject spawning, bool giveSpoils = false) {
        // Spawns nothing and returns null when more than 80 enemies are listed.
        if (gm.enemiesList.Count > basespawnrate*5) {
            return null;
        }
        spawning.GetComponent<Enemy>().attack = getWaveAttack();
        spawning.GetComponent<Enemy>().health = getWaveHealth();
        spawning.GetComponent<Enemy>().givenCash = waveCash;
        spawning.GetComponent<Enemy>().giveSpoils = giveSpoils;
        spawning.GetComponent<Enemy>().fromWave = waveNumber;
        return spawner.GetComponent<entranceManager>().spawnEnemy(spawning);
    }

    IEnumerator waveCoolDown(waveSpecifier ws = null) {
        if (ws == null) {
            waveTime = maxWaveTime;
        } else {
            waveTime = ws.duration;
        }
        int tick = 0;
        int nextEntry = 0;
        while (waveTime > 0) {
            yield return new WaitForSeconds(0.1f);
            waveTime -= 0.1f;

            if (ws == null) {
                int roll = UnityEngine.Random.Range(0, 100);
                // A roll from 0 to 99 below spawnrate spawns an enemy. Each spawn subtracts that
                // enemy's population from spawnrate, lowering later chances within the wave. For
                // example, with five entrances, a roll of 7 uses row 2.
                if (spawnrate > roll) {
                    int enemyIndex = UnityEngine.Random.Range(0, enemy.Length);
                    int rows = entrances.Count;
                    GameObject spawning = enemy[enemyIndex];
                    spawning.GetComponent<Enemy>().rowAt = (roll%rows);
                    spawn(entrances[roll%rows], spawning, gm.decideIfHasSpoil());
                    spawnrate -= spawning.GetComponent<Enemy>().enemydata.population;
                    ui.updateEnemyPopulation(this);
                }

                ui.setProgressBar(1 - (waveTime/maxWaveTime), false);
            }
            else {
                if (nextEntry < ws.spawnTime.Length && ws.spawnTime[nextEntry] == tick) {
                    spawn(entrances[ws.spawnPos[nextEntry]], enemy[ws.enemies[nextEntry]], gm.decideIfHasSpoil());
                    nextEntry += 1;
                }
            }
            
            tick += 1;
        }
        // The boss appears after the timer on waves that are multiples of bossPeriod.
        if (waveNumber % bossPeriod == 0 && basespawnrate != 0) {
            spawnBoss();
        }

        if (ws == null) {
            // Random waves rest for half of maxWaveTime, which is 10 s.
            waveRoutine = StartCoroutine(waveBuffer(maxWaveTime/2));
        }
        else {
            waveRoutine = StartCoroutine(waveBuffer(ws.buffer, ws.toContinue));
        }
    }
    public int calcActualSpawnRate() {
        float multiplier = 1f;
        relicBonus rc = gm.playermanager.getRelic("TreasureNull");
        if (rc != null) {
            multiplier *= (1 + rc.xAmount);
        }
        // Integer division adds 1 per ten waves. For example, wave 25 with no relic gives 16 + 2 =
        // 18, capped at 66.
        return Mathf.Min(66, (int)(multiplier * (basespawnrate + (waveNumber/10))));
    }

    IEnumerator waveBuffer(float waitTime = 10, bool toContinue = true) {
        gm.onWaveBuffer();
        // Refills the spawn budget that the previous wave used up.
        spawnrate = calcActualSpawnRate();
        waveTime = waitTime;
        while (waveTime > 0) {
            yield return new WaitForSeconds(0.1f);
            waveTime -= 0.1f;
            ui.setProgressBar(1 - (waveTime/waitTime), true);
        }
        waveEnd();
        if (toContinue) {
            if (!gm.playermanager.doneTutorial) {
                // At tutorial state 64 on wave 6 the narrative advances and no new wave starts
                // here. At state 69 on wave 9 both happen.
                if (gm.playermanager.tutorialState == 64 && waveNumber == 6) {
                    gm.playermanager.narrativeStep();
                }
                else if (gm.playermanager.tutorialState == 69 && waveNumber == 9) {
                    gm.playermanager.narrativeStep();
                    waveStart();
                }
                else {
                    waveStart();
                }
            }
            else {
                waveStart();
            }
            
        }
    }

    public void waveEnd() {
        gm.endOfWave();
        // For example, on wave 1 at difficulty 1, attack goes from 5 to (5 + 0.14) × 1.033 ≈ 5.31,
        // health from 20 to about 22.41, and cash from 1 to 1.11375. Every tenth wave uses the
        // larger multipliers.
        waveCash += 0.1f;
        waveCash *= 1.0125f;
        waveAttack += 0.14f * Mathf.Sqrt(waveNumber) * waveDifficulty;
        waveHealth += 1.14f * Mathf.Sqrt(waveNumber) * waveDifficulty;
        if (waveNumber % 10 == 0) {
            waveAttack *= 1.06f;
            waveHealth *= 1.09f;
        }
        else {
            waveAttack *= 1.033f;
            waveHealth *= 1.06f;
        }
        
        
    }

    IEnumerator spawnCoolDown() {
        yield return new WaitForSeconds(0.5f);
    }

    public float getWaveAttack() {
        float multiplier = 1f;
        relicBonus rc = gm.playermanager.getRelic("EnergyControlling");
        if (rc != null) {
            // Relic xAmount multiplies directly here, while calcActualSpawnRate uses 1 + xAmount.
            multiplier *= (rc.xAmount);
        }
        rc = gm.playermanager.getRelic("EnergyNull");
        if (rc != null) {
            multiplier *= (rc.xAmount);
        }
        return waveAttack * multiplier;
    }

    public float getWaveHealth() {
        float multiplier = 1f;
        relicBonus rc = gm.playermanager.getRelic("MatterDecompose");
        if (rc != null) {
            multiplier *= (rc.xAmount);
        }
        rc = gm.playermanager.getRelic("MatterNull");
        if (rc != null) {
            multiplier *= (rc.xAmount);
        }
        return waveHealth* multiplier;
    }

    /// <summary>
    /// Resets the static wave count and scales base attack 5 and health 20 by the difficulty
    /// factor. With startWave false, waveStart must be called separately.
    /// </summary>
    public void gameStart(float difficulty = 1f, bool startWave = true) {
        waveDifficulty = utils.calcNumericalDifficulty(difficulty);
        waveNumber = 0;
        waveAttack = 5f * waveDifficulty;
        waveHealth = 20f * waveDifficulty;
        waveCash = 1f;
        spawnrate = basespawnrate;
        waveTime = maxWaveTime;
        foreach (GameObject entrance in entrances) {
        }

        if (startWave) {
            waveStart();
        }
    }

    public void gameEnd() {
        foreach (GameObject entrance in entrances) {
        }
        // Stops only the coroutine currently referenced, which is either the active wave or its
        // buffer.
        if (waveRoutine != null) {
            StopCoroutine(waveRoutine);
        }
    }

    public void setEntrances(List<GameObject> entrances) {
        // Spawn rows and scripted spawnPos values index into this list.
        this.entrances = entrances;
    }
}
