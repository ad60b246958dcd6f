/*
 * Shows a sprite popup that waits, plays the Animation found on its display image, and destroys
 * itself about half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class animatedImage : MonoBehaviour
{
    public Image display;

    public Animation imageAnimation;
    private float lifetime = 0.5f;

    private void Awake()
    {
        imageAnimation = display.GetComponent<Animation>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void movingUp(float waitTime){
        StartCoroutine(expire(waitTime));
    }

    /// <summary>
    /// Uses scaled time, so a paused game also delays the removal. lifetime counts down in 0.1 s
    /// steps, which gives five waits after the animation starts.
    /// </summary>
    IEnumerator expire(float waitTime){
        yield return new WaitForSeconds(waitTime);
        imageAnimation.Play();
        while(lifetime > 0){
            yield return new WaitForSeconds(0.1f);
            lifetime -= 0.1f;
        }
        Destroy(this.gameObject);
    }

    public void setDisplayValue(Sprite displayVal,Color color){
        display.sprite = displayVal;
        display.color = color;
    }
}
