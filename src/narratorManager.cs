/*
 * Shows narrative text. After waitTime seconds, a left mouse release hides the panel and advances
 * the player's narrative step. Empty text only hides it, without advancing.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class narratorManager : MonoBehaviour
{
    public TextMeshProUGUI narrativeText;
    public playerManager player;
    public bool canSetFalse;
    public Image continueImage;
    public Sprite mouse;
    public Sprite wait;
    Coroutine waiting;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the panel is active, so clicks after hiding are ignored.
        if (Input.GetMouseButtonUp(0))
        {
            if (canSetFalse)
            {
                setFalse();
            }
        }
    }
    public void setFalse()
    {
        this.gameObject.SetActive(false);
        player.narrativeStep();
    }
    public void updateText(string text, float waitTime = 2f, bool canClick = true)
    {
        if (text != "")
        {
            this.gameObject.SetActive(true);
            canSetFalse = false;
            narrativeText.text = text;
            // An earlier message's wait is stopped, so it cannot allow dismissal early.
            if (waiting != null)
            {
                StopCoroutine(waiting);
            }
            waiting = StartCoroutine(setFalse(waitTime));
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        // canClick only picks the hint sprite; dismissal depends on canSetFalse alone.
        if (canClick)
        {
            continueImage.sprite = mouse;
        }
        else
        {
            continueImage.sprite = wait;
        }
    }
    IEnumerator setFalse(float waitTime)
    {
        // A waitTime of -1 never sets canSetFalse, so a click cannot dismiss that message.
        if (waitTime != -1)
        {
            yield return new WaitForSeconds(waitTime);
            canSetFalse = true;
        }
    }
}
