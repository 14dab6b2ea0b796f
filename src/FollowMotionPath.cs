/*
 * Moves and turns the object along a MotionPath at a fixed speed, tracking progress as a fraction
 * uv from 0 to 1. Start disables the component when no path is set.
 */
using UnityEngine;

public class FollowMotionPath : MonoBehaviour 
{
    public MotionPath motionPath;

    public float startPosition;
    public float speed;
    public bool loop;

    private float uv;
    public float frequency;
    public Transform StageItem;

    void Start()
    {
        uv = startPosition;

        if (motionPath == null)
            enabled = false;

        StageSetting();
    }

    void FixedUpdate()
    {
        // Dividing by the path length turns distance into a fraction: speed 5 on length 100 with a
        // 0.02 step adds 0.001.
        uv += speed / motionPath.length * Time.fixedDeltaTime;

        // With looping, a negative uv from reverse speed wraps into 0 to 1; otherwise the
        // component stops past 1.
        if (loop)
            uv = ((uv < 0f) ? 1f + uv : uv) % 1f;
        else if (uv > 1)
            enabled = false;

        Vector3 position = motionPath.PointOnNormalizedPath(uv);
        Vector3 normal = motionPath.NormalOnNormalizedPath(uv);

        transform.position = position;
        transform.forward = (speed > 0) ? normal : -normal;
    }

    void StageSetting()
    {
  
    }
}
