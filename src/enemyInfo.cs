/*
 * Fills an enemy detail panel from an Enemy and a waveManager. The sprite, colour and scale come
 * from the enemy's data, and the name and description come from the enemy text atlas. Attack and
 * health are the wave's base values times the enemy's multipliers. The second initialize overload
 * replays the first with the enemy stored by an earlier call, so the first call has to come before
 * it.
 */
using TMPro;
using UnityEngine;

public class enemyInfo : MonoBehaviour
{
    public UnityEngine.UI.Image enemyImage;
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI attackText;
    public TextMeshProUGUI healthText;
    public TextMeshProUGUI speedText;
    public TextMeshProUGUI descriptionText;
    public Enemy e;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    //this function should be called only once, when you clicked an enemy for the first time.
    public void initialize(Enemy e, waveManager w)
    {
        description d = (description)runicsAtlas.enemyTextAtlas[e.name];
        this.enemyImage.sprite = e.enemydata.specialImage;
        this.enemyImage.color = e.enemydata.EnemyColor;
        // The scale halves the base sizes times scaleMult and keeps z: scaleMult 2 gives x 0.064
        // and y 0.08.
        this.enemyImage.gameObject.transform.localScale = new Vector3(0.064f * e.enemydata.scaleMult / 2, 0.08f * e.enemydata.scaleMult / 2, this.enemyImage.gameObject.transform.localScale.z);
        this.nameText.text = d.name;
        // A wave attack of 100 with attackMult 1.5 is shown as 150.
        this.attackText.text = utils.floatToStr(w.getWaveAttack()*e.enemydata.attackMult,true,true,false,2);
        this.healthText.text = utils.floatToStr(w.getWaveHealth()*e.enemydata.healthMult,true,true,false,2);
        this.speedText.text = utils.floatToStr(e.enemydata.speedMult,true,false,false,2);
        this.descriptionText.text = d.simple_description;
        this.e = e;
       
    }

    /// <summary>
    /// Re-shows the stored enemy with the wave's current values; if no enemy was stored, it logs an
    /// error and changes nothing.
    /// </summary>
    public void initialize(waveManager w)
    {
        if (this.e != null)
        {
            this.initialize(this.e, w);
        }
        else
        {
            Debug.LogError("error: enemy info not initialized properly.");
        }
    }

   
   
}
