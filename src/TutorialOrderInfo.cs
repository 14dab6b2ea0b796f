/*
 * A plain record of one tutorial step's shared settings, serialized as JSON. addData carries each
 * order type's own settings as a nested JSON string.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
using JsonFx.Json;

public class TutorialOrderInfo
{
    public int ID;
    public int Order;
    public bool isNotUseOrder;
    public int ParticleIndex;

    public float Time = 1.0f;
    public ColorType Color = ColorType.RED;

    public string Type = string.Empty;

    public int NextOrderID = -1;

    public string addData = string.Empty;
}
