/*
 * Sets the Color of the TutorialItem on this object to ChangeColor when played, and puts back the
 * color read in Start on reset. ChangeColor is stored in addData as its int value and cast back in
 * Init.
 */
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class TutorialChangePanelInfo
{
    public int ColorType;
}
public class TutorialChangePanel : TutorialOrder
{
    public ColorType ChangeColor;

    private TutorialItem m_TargetItem;
    /// <summary>
    /// Rnd marks a color not yet captured. While it holds, ResetOrder returns early and skips
    /// base.ResetOrder too; this also happens when the item's color was Rnd at Start.
    /// </summary>
    private ColorType StartColor = ColorType.Rnd;
    void Start()
    {
        m_TargetItem = GetComponent<TutorialItem>();
        StartColor = m_TargetItem.Color;
    }
    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        m_TargetItem.Color = ChangeColor;

        StartCoroutine(base.Actor());

        yield return null;
    }

    public override void ResetOrder()
    {
        if (StartColor == ColorType.Rnd)
            return;

        m_TargetItem.Color = StartColor;

        base.ResetOrder();
    }

    public override TutorialOrderInfo GetOrderInfo()
    {

        TutorialOrderInfo info = base.GetOrderInfo();

        TutorialChangePanelInfo changeInfo = new TutorialChangePanelInfo();
        changeInfo.ColorType = (int)ChangeColor;

        info.addData = JsonWriter.Serialize(changeInfo);

        return info;
    }

    public override void Init(TutorialOrderInfo info)
    {
        base.Init(info);

        TutorialChangePanelInfo changeInfo = JsonReader.Deserialize<TutorialChangePanelInfo>(info.addData);
        ChangeColor = (ColorType)changeInfo.ColorType;
    }
}
