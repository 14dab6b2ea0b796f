/*
 * A key board item. On burst it optionally shows an effect and plays a sound, then passes itself
 * to every bottle cage panel listed on Board before calling the completion callback, while a
 * static counter tracks enabled keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeyItem : Item
{
    public static int m_Count = 0;

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        StartCoroutine(this.CoroutineBurst(Complete));
    }

    public IEnumerator CoroutineBurst(Action Complete)
    {
        if (this.m_BrustEffect)
            EffectManager.Instance.BrustEffect(this.m_Board.transform.position, this.m_Color);
        if (this.m_BrustSound)
            Singleton<SoundManager>.Instance.PlayEffect("combo1");
        this.BottleBurst();
        Complete();
        yield return null;
    }

    public void BottleBurst()
    {
        List<BottleCagePanel> listBottlePanel = Board.m_ListBottlePanel;
        // Walking from the end keeps the loop valid if a panel removes itself from the list during
        // BottleBurst.
        for (int index = listBottlePanel.Count - 1; index >= 0; --index)
            listBottlePanel[index].BottleBurst(this);
    }

    private void OnEnable() => ++KeyItem.m_Count;

    protected override void OnDisable()
    {
        base.OnDisable();
        --KeyItem.m_Count;
    }
}
