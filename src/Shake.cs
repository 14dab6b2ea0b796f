/*
 * Jitters the object around the local position captured in Awake for about 1.2 seconds each time
 * it is enabled, then puts it back exactly there.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour {
    Vector3 obj_pos;
    float delta;
    // Use this for initialization
    void Awake () {
        obj_pos = transform.localPosition;
    }
    void OnEnable()
    {
        transform.localPosition = obj_pos;
        StartCoroutine(Co_Shake(2.0f));
    }

    IEnumerator Co_Shake(float power = 5f)
    {
        delta = 0;
        while (true)
        { 
            delta += Time.deltaTime;
            if (delta > 1.2f)
            {
                this.transform.localPosition = obj_pos;
                break;

            }
            // With power 2, each axis moves a random 1 to 2 units in a random direction, so the
            // object is never less than 1 unit off its rest position on either axis.
            float x = Random.Range(0, 2) == 0 ? Random.Range(1, power) : -Random.Range(1, power);
            float y = Random.Range(0, 2) == 0 ? Random.Range(1, power) : -Random.Range(1, power);
            transform.localPosition = obj_pos + new Vector3(x, y, 0);
            yield return null;
        }
    }
}
