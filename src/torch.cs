/*
 * Skill that attaches one burn power to each attack, with stacks that grow with the owner's attack
 * and with the skill level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class torch : skill
{

    // Start is called before the first frame update


    private void Start()
    {
        xAmount = new float[] { 5, 10, 15, 20 };
        damageBonus = new float[] { 0.2f, 0.3f, 0.4f, 0.5f };

        base.Start();


    }
    // Update is called once per frame
    private void Update()
    {
    }

    public override List<power> getPowerInAttack()
    {
        List<power> results = new List<power>();
        power attach = ScriptableObject.CreateInstance<burn>();
        // At level 2 with owner attack 50, stacks are 0.3 * 50 + 10 = 25; the int cast drops any
        // fraction.
        attach.stacks = (int)(damageBonus[level - 1] * Owner.attack + xAmount[level-1]);
        attach.source = Owner;
        results.Add(attach);

        return results;
    }
}
