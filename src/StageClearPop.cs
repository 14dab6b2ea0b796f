/*
 * Stage-clear popup that fires its star particles one at a time, each with its own
 * whistle-then-score sound, then hides the effect root. Init resets effect_index to 0 and stops
 * and hides every star, so EffectStart begins again from the first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageClearPop : BackClickPop {
    public UISprite stageclearcharacter;
    public int effect_index;

    public GameObject EffectObject;
    public List<ParticleSystem> effectstar = new List<ParticleSystem>();
    public void Init()
    {
        effect_index = 0;

        for(int i = 0; i < effectstar.Count; ++i)
        {
            effectstar[i].gameObject.SetActive(false);
            effectstar[i].Stop();
        }

        stageclearcharacter.gameObject.SetActive(true);
    }

    IEnumerator EffectStart()
    {
        // Stars fire 0.32 s apart and the root hides 0.4 s after the last wait; three stars start
        // at 0, 0.32 and 0.64 s, and the root hides at about 1.36 s.
        while (effect_index < effectstar.Count)
        {
            effectstar[effect_index].gameObject.SetActive(true);
            effectstar[effect_index].Play();
            StartCoroutine(EffectSoundPlay());
            ++effect_index;
            yield return new WaitForSeconds(0.32f);
        }

        yield return new WaitForSeconds(0.4f);

        EffectObject.SetActive(false);
    }

    /// <summary>
    /// Back does nothing while the clear plays; the match closes this popup.
    /// </summary>
    public override void BackButtonClick()
    {
    }

    /// <summary>
    /// Runs as its own coroutine so the 0.4 s gap before hiscore doesn't delay the next star.
    /// </summary>
    IEnumerator EffectSoundPlay()
    {
        SoundManager.Instance.PlayEffect("firework_whistle", false, 0.5f);
        yield return new WaitForSeconds(0.4f);
        SoundManager.Instance.PlayEffect("hiscore");
    }
}
