/*
 * Polls a collection popup twice per real-time second while enabled and swaps between a notice
 * sprite and a group of other sprites, depending on whether something can be bought. The popup is
 * initialised on each enable before polling starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CollectionEnableChecker : MonoBehaviour
{
    [SerializeField] private CollectionPop collectionPop;
    [SerializeField] private UISprite m_NoticeSprite;
    [SerializeField] private List<UISprite> m_spriteList;

    // Use this for initialization
    void OnEnable()
    {
        if(collectionPop == null)
        {
            return;
        }
        try
        {
            // If Init or starting the coroutine throws, the exception is swallowed, so polling
            // does not run for this enable.
            collectionPop.Init();

            StartCoroutine(CollectionChecker());
        }
        catch { }
        
	}
	
    //생성자에서 판단하지않고 항상 텍스트에서 판단하여 확인하게 함.
    IEnumerator CollectionChecker()
    {
        while (isActiveAndEnabled)
        {
            if (collectionPop.IsBuyEnableCheck())
            {
                showNoticeSprite(true);

                for(int i=0; i<m_spriteList.Count; ++i)
                {
                    m_spriteList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                showNoticeSprite(false);

                for (int i = 0; i < m_spriteList.Count; ++i)
                {
                    m_spriteList[i].gameObject.SetActive(true);
                }
            }
            // A realtime wait keeps polling going even when the time scale is zero.
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }

    void showNoticeSprite(bool isShow)
    {
        m_NoticeSprite.gameObject.SetActive(isShow);
    }
}
