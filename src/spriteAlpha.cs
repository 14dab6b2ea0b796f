/*
 * On start, sets this object's TweenAlpha to run from -1 to 1 over 0.2 seconds.
 */
using UnityEngine;

public class spriteAlpha : MonoBehaviour {
    public TweenAlpha ta;

    void Start () {
        ta = GetComponent<TweenAlpha>();
        ta.from = -1f;
        ta.to = 1f;
        ta.duration = 0.2f;

    }
}
