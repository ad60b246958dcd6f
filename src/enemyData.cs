/*
 * Asset holding per-type multipliers and settings that Enemy.Start applies to its base fields.
 * Attack and shield multipliers are integers, so fractional scaling exists only for health, speed,
 * cash and size.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewCustomData", menuName = "Enemy Data")]
public class enemyData: ScriptableObject
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public int attackMult =1;
    public float healthMult = 1f;
    public int shieldMult;
    public float speedMult = 1f;
    public float givenCashMult = 1f;
    public float range;
    public float haloRange;
    public string haloTag = "";
    public Color haloColor = new Color(0, 0, 0, 0);
    public int soulDrop;
    public Sprite image;
    public Sprite specialImage; 
    public Color EnemyColor = Color.green;
    public float scaleMult = 1f;
    public int population = 1;
    public bool isBoss;
    public int isSplitable;
    public GameObject splitInto;
}
