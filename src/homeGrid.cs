/*
 * A home cell that ends the game when attacked long enough. attacked adds frame time to a pressure
 * meter, and Update drains it by a fifth of the frame time. The fill image shows the meter capped
 * at 1. At the threshold, plan B fires and resets the meter, or the game ends when the player has
 * none.
 */
using UnityEngine;

using UnityEngine.UI;

public class homeGrid : baseGrid
{
    float currentAttacked = 0;
    public Image attackOverwhelm;

    public Image swIndicate;
    float attackThreshold = 1f;

    public void Start()
    {
        base.Start();
        setCurrentAttackedStatus(0f);
    }

    public void Update()
    {
        base.Update();
        // Draining at one fifth takes 5 s to clear 1 s of attack, and the meter never drops below
        // 0.
        setCurrentAttackedStatus(Mathf.Max(0, currentAttacked - Time.deltaTime / 5));
        

    }

    public void attacked()
    {
        currentAttacked += Time.deltaTime;
        if (currentAttacked >= attackThreshold)
        {
            if (gamemanager.playermanager.hasPlanB)
            {
                setCurrentAttackedStatus(0);
                gamemanager.playermanager.triggerPlanB(transform.position);
            }
            else
            {
                gamemanager.onGameEnd(0);
            }
        }
    }

    public void setCurrentAttackedStatus(float ca) {
        currentAttacked = ca;
        attackOverwhelm.fillAmount = Mathf.Min(1, currentAttacked);
    }

    public void enableSWIndicate(bool isOn)
    {
        if (swIndicate != null) {
            swIndicate.gameObject.SetActive(isOn);
        }
    }
}
