/*
 * Manages a defensive barrier that has a defence pool and a timed invincibility shield, and keeps
 * its label and image tints in step with both. Update drains invincibility by frame time. While
 * the shield is up, the label shows the remaining seconds, attacks are ignored and the images turn
 * cyan. Otherwise the label shows defence and the images turn red. Recharging reactivates the
 * object and adds defence with diminishing returns, and the object deactivates itself when defence
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using TMPro;
using UnityEngine.UI;

public class battleFront : MonoBehaviour
{
    public gameManager gm;
    public int position = 4;
    public float defence;
    public TextMeshProUGUI defenceText;
    public float invincibility = 0;
    public Image[] battleFrontImageGroup;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(invincibility>0){
            gainInvincibility(-Time.deltaTime);
        }
    }
    public void rechargeDefence(float amount,float gainInvincibility = 0)
    {
        gameObject.SetActive(true);
        // Invincibility is granted before defence is set, so setDefence sees the shield and leaves
        // the label showing its time.
        this.gainInvincibility(gainInvincibility);
        amount = calculateRechargeAmount(amount);
        setDefence(defence + amount);
    }
    public void gainInvincibility(float amount){
        
        setInvincibility(invincibility + amount);
        if(invincibility <=0){
            defenceText.text = utils.floatToStr(defence,true);
        }
    }
    public void setInvincibility(float amount){
        invincibility = Mathf.Max(amount,0);
        if(invincibility > 0){
            defenceText.text = utils.floatToStr(invincibility,true,false);
            foreach (var item in battleFrontImageGroup)
            {
                item.color = new Color(0,1,1);
            }
        }else{
            foreach (var item in battleFrontImageGroup)
            {
                item.color = Color.red;
            }
        }
    }
    public float calculateRechargeAmount(float amount){
        if(defence<=0){
            print(amount);
            return amount;
        }
        print(amount/(1+Mathf.Log(1+defence/(amount*2))));
        // The recharge shrinks as defence grows. Amount 10 at defence 20 gives 10/(1+ln 2) ≈ 5.9,
        // while an empty barrier takes the full amount.
        return amount/(1+Mathf.Log(1+defence/(amount*2)));
    }
    public void setDefence(float amount){
        // Negative results clamp to zero, and the check below then hides the barrier.
        if(amount  < 0){
            defence = 0;
        }else{
            defence = amount;
        }
        if(invincibility <=0){
            defenceText.text = utils.floatToStr(defence,true);
            foreach (var item in battleFrontImageGroup)
            {
                item.color = Color.red;
            }
        }
        if(defence <=0){
            gameObject.SetActive(false);
        }
    }
    public void getAttacked(float amount,int rowAt){
        // Hits during invincibility are discarded entirely rather than reduced.
        if(invincibility >0){
            return ;
        }
        setDefence(defence-amount);
    }
    public bool getEffectivity(){
        return defence>0;
    }
}
