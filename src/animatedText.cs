/*
 * Displays floating text, such as damage numbers or star ratings, on a TextMeshPro label, then
 * animates it and destroys itself after a delay. Callers set the text through one of the setters
 * and then call movingUp, which relies on the Animation fetched in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class animatedText : MonoBehaviour
{
    public float amount = 1;

    public GameObject amountText;

    public Animation damageAnimation;
    private float lifetime = 0.5f;

    public bool isDamage = true;

    string display="";

    private void Awake()
    {
        damageAnimation = amountText.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void movingUp(float waitTime){
        StartCoroutine(expire(waitTime));
    }

    /// <summary>
    /// Unlike animatedImage, this uses realtime waits, so the popup still expires while
    /// Time.timeScale is zero; five 0.1 s steps follow the animation start.
    /// </summary>
    IEnumerator expire(float waitTime){
        yield return new WaitForSecondsRealtime(waitTime);
        damageAnimation.Play();
        while(lifetime > 0){
            yield return new WaitForSecondsRealtime(0.1f);
            lifetime -= 0.1f;
        }
        Destroy(this.gameObject);
    }

    public void setDisplayValue(string prefix,string amount,Color color){
        display = prefix +amount;
        amountText.GetComponent<TextMeshProUGUI>().color = color;
        amountText.GetComponent<TextMeshProUGUI>().text = display;
    }
    public void setDisplayValue(string prefix,string amount,string postfix,Color color){
        display = prefix +amount+postfix;
        amountText.GetComponent<TextMeshProUGUI>().color = color;
        amountText.GetComponent<TextMeshProUGUI>().text = display;
    }
    /// <summary>
    /// Appends to the label's current text without updating the display field, so a later setter
    /// replaces the appended part.
    /// </summary>
    public void addDisplayValue(string text,Color color){
        
        TextMeshProUGUI displayer = amountText.GetComponent<TextMeshProUGUI>();
        displayer.text += text;
    }
    
    /// <summary>
    /// Shows one asterisk per star in yellow. Zero stars gives an empty label, and a negative count
    /// throws.
    /// </summary>
    public void setStarupDisplay(int stars){
        display = new string('*', stars);
        
        amountText.GetComponent<TextMeshProUGUI>().color = Color.yellow;
        amountText.GetComponent<TextMeshProUGUI>().text = display;
    }
}
