/*
 * Animation settings: a speed defaulting to 5 and three playback flags.
 */
using UnityEngine;
using DG.Tweening;
using JsonFx;
using JsonFx.Json;
using Ex;

public class TutorialAnimatingInfo {
    public int Speed = 5;
    public bool isPingPong;
    public bool isBackPlay;
    public bool isLoopPlay;
}
