/*
 * Shared projectile behaviour lives here: bulletEffect carries speed and visual settings, and
 * abstractBullet applies them when it starts, then tracks distance and lifetime every frame. Start
 * finds the global gameManager, takes the effect's speed or defaultSpeed, and chooses between the
 * sprite and the mesh. Update adds whatever the overridable move returns to distTraveled, and
 * destroys the bullet once battle ends. OnTriggerEnter records each collider in piereced so
 * subclasses can skip repeat hits. The helpers scale damage for criticals and pass knockback and
 * power copies to the creature that was hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class bulletEffect{
    public Color trailColor;
    public bool needTrail;
    public float bulletSpeed;

    public bulletMoveType movetype;
    
    public Sprite effectImage;
    /// <summary>
    /// Speed defaults to 10. needTrail stays false and movetype keeps the enum's default value
    /// unless the longest constructor is used.
    /// </summary>
    public bulletEffect(Color trailColor){
        this.trailColor = trailColor;
        this.bulletSpeed = 10f;
    }
    public bulletEffect(Color trailColor,float bulletSpeed) : this(trailColor){
        this.bulletSpeed = bulletSpeed;
    }
    /// <summary>
    /// Chains through both shorter constructors, so colour and speed are set before the sprite,
    /// move type and trail flag.
    /// </summary>
    public bulletEffect(Color trailColor,float bulletSpeed ,Sprite effectSprite,bulletMoveType movetype = bulletMoveType.moveTowards,bool needTrail = true) : this(trailColor,bulletSpeed){
        this.effectImage = effectSprite;
        this.movetype = movetype;
        this.needTrail = needTrail;
    }
}
public class abstractBullet : MonoBehaviour
{
    public bool canDamage = true;
    public float damage = 1;
    public float speed;
    public float defaultSpeed = 15f;
    protected GameObject gm;
    protected gameManager gamemanager;
    
    [SerializeField]
    public attackmodifier modifier;
    public bulletEffect bulleteffect;
    public bool canPierce;
    public bool isCritical = false;
    // Start is called before the first frame update
    [SerializeField]
    public HashSet<GameObject> piereced = new HashSet<GameObject>();
    public bool canHeal;
    public float distTraveled = 0;
    public Image bulletImage;
    public float existTime;

    protected void Start()
    {
        gm = GameObject.Find("gameManager");
        gamemanager = gm.GetComponent<gameManager>();
        if(bulleteffect != null){
            speed = bulleteffect.bulletSpeed;
            GetComponent<MeshRenderer>().material.SetColor("_Color",bulleteffect.trailColor);
        }else{
            speed = defaultSpeed;
        }
        // Bullets that orbit a rotateFrom object live 15 seconds instead of 10 before Destroy
        // removes them.
        float lifetime = 10f;
        if(this.modifier!=null && this.modifier.rotateFrom!= null){
            lifetime += 5;
        }
        Destroy(this.gameObject,lifetime);
        if(bulletImage!=null){
            // Without a bulleteffect or its image, the mesh is drawn instead.
            if(bulleteffect != null && bulleteffect.effectImage != null){
                bulletImage.gameObject.SetActive(true);
                GetComponent<MeshRenderer>().enabled = false;
                bulletImage.sprite = bulleteffect.effectImage;
                bulletImage.color = bulleteffect.trailColor;
            }else{
                GetComponent<MeshRenderer>().enabled = true;
                bulletImage.gameObject.SetActive(false);
            }
        }
        
    }

    // Update is called once per frame
    protected void Update()
    {
        existTime+=Time.deltaTime;
        // Subclasses override move to return the distance covered this frame; the base version
        // contributes 0.
        distTraveled += move();

        if(!gameManager.inBattle){
            Destroy(this.gameObject);
        }
    }
    public virtual float move(){
        return 0;
    }
    
    protected virtual void OnTriggerEnter(Collider other){
        if(piereced.Contains(other.gameObject)){
            return;
        }
        piereced.Add(other.gameObject);
    }

    /// <summary>
    /// A null modifier gives no knockback and no powers.
    /// </summary>
    protected virtual void applyModifier(creature e){
        // specialAttackGrantee[5] is read as knockback strength, and a value of 10 or more passes
        // true as the second argument to applyKnockBack.
        float knockbackAmount = modifier != null ? modifier.specialAttackGrantee[5] : 0;
        if(e is Enemy && knockbackAmount > 0){
            ((Enemy)e).applyKnockBack(knockbackAmount,knockbackAmount>=10f);
        }
        if(modifier != null){
            foreach(power modifierApplied in modifier.powerApplied)
            {
                power p = modifierApplied.makecopy();
                e.applyPower(p);
                //浅拷贝传递给别人引用了同一个memory，销毁也会销毁power
                //故必须深拷贝
            }
        }
    }

    protected virtual void applyNonPowerModifier(){
        // Critical roll: when a chance is set, a uniform 0–100 roll below specialAttackChance[0]
        // multiplies damage by the larger of factor and guarantee as a percentage. For example,
        // factor 150 with guarantee 0 turns damage 10 into 15. Without a chance, a guarantee above
        // 100 applies without a roll. isCritical stops the multiplier from being applied twice to
        // the same bullet.
        if(modifier != null && modifier.specialAttackChance[0] >0 && !isCritical){
            if(Random.Range(0f,100f)<modifier.specialAttackChance[0])
            {
                damage *= Mathf.Max(modifier.specialAttackFactor[0],modifier.specialAttackGrantee[0])/100;
                isCritical = true;
            }
        }else if (modifier != null && modifier.specialAttackGrantee[0] > 100 && !isCritical){
            damage *= modifier.specialAttackGrantee[0]/100;
            isCritical = true;
        }
    }
    public void setAttackModifier (attackmodifier modifier){
        this.modifier = modifier;
    }
    public void setBulletEffect(bulletEffect bulleteffect){
        this.bulleteffect = bulleteffect;
    }
}
