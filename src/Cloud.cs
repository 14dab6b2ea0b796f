/*
 * Places a cloud group at a random height on one side when it wakes, shows a random subset of its
 * sprites, then drifts it sideways a small step every frame while enabled. Awake picks one of four
 * sprite patterns and a direction, offsets the object from its scene position and sets the sign of
 * movegab. OnEnable starts moveCloud and OnDisable stops it. moveCloud adds 0.2 to nowpos each
 * frame until it reaches despos. Awake is the only place nowpos is reset, so after a full run a
 * later enable moves nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloud : MonoBehaviour 
{
     int dir = 0;
    float movegab = 0.2f;
    Vector3 startpos;
    float nowpos = 0;
    float despos = 0;
    public List<UISprite> cloudlist = new List<UISprite>();
    public void Awake()
    {
        // Random.Range with ints excludes the max, so cloudcount is 0 to 3 (one per switch case)
        // and dir is 0 or 1.
        int cloudcount = Random.Range(0, 4);
        dir = Random.Range(0, 2);
        
        nowpos = 0;
        despos = 0;
        for(int i = 0; i < cloudlist.Count; ++i)
        {
            cloudlist[i].gameObject.SetActive(false);
        }
        // Every case indexes up to 2, so cloudlist needs at least three entries; case 0 shows all
        // three and the others show two.
        switch(cloudcount)
        {
            case 0:
                cloudlist[0].gameObject.SetActive(true);
                cloudlist[1].gameObject.SetActive(true);
                cloudlist[2].gameObject.SetActive(true);
                break;
            case 1:
                cloudlist[0].gameObject.SetActive(true);
                cloudlist[2].gameObject.SetActive(true);

                break;

            case 2:
                cloudlist[1].gameObject.SetActive(true);
                cloudlist[2].gameObject.SetActive(true);

                break;
            case 3:
                cloudlist[0].gameObject.SetActive(true);
                cloudlist[1].gameObject.SetActive(true);

                break;
        }
        Vector3 vec = new Vector3(0, 0, 0);
        if(dir == 0)
        {
            // dir 0 starts 300 units to the right and moves left; dir 1 starts at the scene x and
            // moves right.
            vec = new Vector3(300,
                    Random.Range(200, 300), 0);
            movegab = -0.2f;
        }
        else if(dir ==1)
        {
            vec = new Vector3(0,
                    Random.Range(200, 300), 0);
            movegab = 0.2f;
        }
        // 700 / 0.2 gives 3500 frames, each moving 0.2 units, so the cloud travels 700 units in
        // total.
        despos = 700;
        // The offset is added to the scene-placed position rather than replacing it.
        gameObject.transform.localPosition += vec;
        startpos = gameObject.transform.localPosition;

    }

    void OnEnable()
    {
        StartCoroutine(moveCloud());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator moveCloud()
    {
        while (despos > nowpos)
        {
            nowpos += 0.2f;
            gameObject.transform.localPosition += new Vector3(movegab, 0, 0);
            yield return null;
        }
    }
}
