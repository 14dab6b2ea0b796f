/*
 * Drives a sprite-frame animation on the same object as one tutorial step, and its settings
 * round-trip through the JSON in TutorialOrderInfo.addData. Play starts Actor, which sets the loop
 * flag and a frame rate computed from GetTime, the frame count and the signed Speed. Actor then
 * starts the base coroutine without waiting for it. In ping-pong mode, Actor also schedules
 * PingPong for halfway through GetTime. ResetOrder rewinds the animation and restores the loop
 * flag captured in Start.
 */
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class TutorialAnimating : TutorialOrder
{
    /// <summary>
    /// This field is never assigned, so the getter calls GetComponent on every
    /// access.
    /// </summary>
    UI2DSpriteAnimation m_UI2DSpriteAnimation;
    private UI2DSpriteAnimation UI2DSpriteAnimation
    {
        get
        {
            if (m_UI2DSpriteAnimation != null)
                return m_UI2DSpriteAnimation;

            return GetComponent<UI2DSpriteAnimation>();
        }
    }

    public bool isPingPong;
    public bool isBackPlay;
    public bool isLoopPlay;
    /// <summary>
    /// Speed with its sign flipped when isBackPlay is set; e.g. Speed 5 gives 5, or -5 for back
    /// play.
    /// </summary>
    private int Back
    {
        get
        {
            return isBackPlay ? -Speed : Speed;
        }
    }
    public int Speed = 5;
    private bool m_Loop;
    /// <summary>
    /// Keeps the component's own loop flag, because Actor overwrites it with isLoopPlay and
    /// ResetOrder puts it back.
    /// </summary>
    void Start()
    {
        m_Loop = UI2DSpriteAnimation.loop;
    }

    public override void Play()
    {
        StartCoroutine(Actor());
    }

    public override IEnumerator Actor()
    {
        if (UI2DSpriteAnimation != null)
        {
            UI2DSpriteAnimation.loop = isLoopPlay;
            if (isPingPong)
            {
                // Both passes share GetTime, so the rate doubles; e.g. GetTime 1 s, 10 frames and
                // Speed 5 give (int)(1 * 10 * 2) = 20, times 5 = 100.
                UI2DSpriteAnimation.framesPerSecond = (int)((1f / GetTime()) * UI2DSpriteAnimation.frames.Length * 2f) * Back;
                UI2DSpriteAnimation.Play();
                Invoke("PingPong", GetTime() * 0.5f);
            }
            else
            {
                // The float is truncated before the Speed factor is applied; e.g. GetTime 3 s and
                // 8 frames give 2.67, which becomes 2, and times Speed 5 gives 10.
                UI2DSpriteAnimation.framesPerSecond = (int)((1f / GetTime()) * UI2DSpriteAnimation.frames.Length) * Back;
                if (isBackPlay)
                {
                    UI2DSpriteAnimation.frameIndex = UI2DSpriteAnimation.frames.Length - 1;
                }
                UI2DSpriteAnimation.Play();
            }
        }
        StartCoroutine(base.Actor());
        yield return null;
    }

    void PingPong()
    {
        // The return pass runs the other way.
        UI2DSpriteAnimation.framesPerSecond = (int)(((1f) / GetTime()) * UI2DSpriteAnimation.frames.Length * 2f) * -Back;
        UI2DSpriteAnimation.Play();
    }

    public override void ResetOrder()
    {
        UI2DSpriteAnimation.frameIndex = 0;
        UI2DSpriteAnimation.ResetToBeginning();
        UI2DSpriteAnimation.loop = m_Loop;
        base.ResetOrder();
    }
    public override TutorialOrderInfo GetOrderInfo()
    {

        TutorialOrderInfo info = base.GetOrderInfo();

        TutorialAnimatingInfo animatingInfo = new TutorialAnimatingInfo();
        animatingInfo.isPingPong = isPingPong;
        animatingInfo.isBackPlay = isBackPlay;
        animatingInfo.isLoopPlay = isLoopPlay;
        animatingInfo.Speed = Speed;

        info.addData = JsonWriter.Serialize(animatingInfo);
        return info;
    }
    public override void Init(TutorialOrderInfo info)
    {
        base.Init(info);

        TutorialAnimatingInfo animatingInfo = JsonReader.Deserialize<TutorialAnimatingInfo>(info.addData);
        isPingPong = animatingInfo.isPingPong;
        isBackPlay = animatingInfo.isBackPlay;
        isLoopPlay = animatingInfo.isLoopPlay;
        Speed = animatingInfo.Speed;

    }
}
