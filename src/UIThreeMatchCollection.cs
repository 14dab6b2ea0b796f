/*
 * Shows the stage's owned collection items (move, gold, score), animating each in one after
 * another, then sends a pooled item flying to the move or score label, where MatchManager applies
 * the bonus. Levels are reloaded from game data on every enable. AllDisible turns them into
 * per-item animate flags, which SetAnimation walks by index through tween callbacks, ending in
 * StartMoveAction. StartScoreAction is a separate entry point, and both actions clear
 * MatchManager's isCollectionTime when done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

public class UIThreeMatchCollection : MonoBehaviour {

    /// <summary>
    /// The values double as indexes into CollectionLevels, Collections, CollectionEffects and the
    /// CollectionPop tables.
    /// </summary>
    public enum Collection
    {
        Move,
        Gold,
        Score
    }

    /// <summary>
    /// A level above zero means the item is owned; the level also indexes that item's row in
    /// CollectionPop.m_Collections.
    /// </summary>
    public List<int> CollectionLevels = new List<int>();
    public List<bool> CollectionAnimation = new List<bool>();

    public List<UISprite> Collections;
    public List<GameObject> CollectionEffects;
    public System.Action CollectionEndMethod = null;

    [SerializeField]
    GameObject PF_GetCollectionItem = null;

    public UISprite cover_collection_gold;
    // Use this for initialization
    void OnEnable()
    {
        ClearCollectionLevel();
    }

    public void ClearCollectionLevel()
    {
        // Added in enum order, so position 0 is Move, 1 is Gold and 2 is Score.
        CollectionLevels.Clear();
        CollectionLevels.Add(GameManager.Instance.m_GameData.AddMoveLevel);
        CollectionLevels.Add(GameManager.Instance.m_GameData.AddGoldLevel);
        CollectionLevels.Add(GameManager.Instance.m_GameData.AddScoreLevel);

        cover_collection_gold.gameObject.SetActive(false);
    }

    public void EnableCollection(Collection col)
    {

       
        if (CollectionLevels[(int)col] > 0)
        {
            Collections[(int)col].gameObject.SetActive(true);
            Collections[(int)col].spriteName = CollectionPop.m_Collections[(int)col][CollectionLevels[(int)col]].icon;
        }
    }

    public void AllDisible()
    {


        ClearCollectionLevel();
        CollectionAnimation.Clear();

        for (int i = 0; i < Collections.Count; i++)
        {
            Collections[i].gameObject.SetActive(false);
            CollectionEffects[i].SetActive(false);
            
            // Starting at twice the size lets SetAnimation shrink each item down to 1.
            Collections [i].transform.localScale = Vector3.one * 2f;

            // Owned items get true; for levels {1,0,2} the flags become {true,false,true}.
            if (CollectionLevels[i] > 0)
            {
                CollectionAnimation.Add(true);
            }
            else
            {
                CollectionAnimation.Add(false);
            }
        }
    }

    public void SetAnimation(int index = 0)
    {
        //튜토리얼 레벨에서는 도장이 안나옴.
        if (20 > StageItemManager.Instance.TotalnowStage+1)
        {
         
            // E.g. TotalnowStage 18 gives stage 19, which is under 20, so nothing is shown.
            return;
        }


        if (CollectionPop.m_Collections.Count < 1)
        {
            return;
        }

        if(!MatchManager.Instance.GameField.activeInHierarchy)
        {
          
            return;
        }

        // Only the first call in a chain resets the flags; the recursive calls for later indexes
        // keep them.
        if (index <= 0)
        {
            MatchManager.Instance.isCollectionTime = false;
            AllDisible();
        }

        var stage_index = MatchManager.Instance.m_StageIndex;
        var datum = GameManager.Instance.m_GameData.SSD_GetData(stage_index);

      

        // The gold cover appears when the current stage's saved BestStartCnt is above zero.
        if (datum.BestStartCnt > 0)
        {
            cover_collection_gold.gameObject.SetActive(true);
        }
        else
        {
            cover_collection_gold.gameObject.SetActive(false);
        }


        Sequence seq = DOTween.Sequence();
        if (CollectionAnimation[index])
        {
           
            EnableCollection((Collection)index);

            Collections[index].transform.localScale = Vector3.one * 2f;

            // Scaling from 2 to 1 and fading alpha to 1 run together for 0.4 s, because Join
            // overlaps the alpha tween with the scale tween.
            seq.Append(Collections[index].transform.DOScale(1f, 0.4f).SetEase(Ease.InOutBack));
            seq.Join(DOTween.ToAlpha(() => Collections[index].color, (Color _Color) =>
            {
                Collections[index].color = _Color;
            }, 1f, 0.4f));

            seq.OnComplete(() =>
            {
                
                Singleton<SoundManager>.Instance.PlayEffect("activecollection");
                // With flags {true,false,true}, index 0 animates, index 1 passes on at once, index
                // 2 animates, and then the move action starts.
                if ((CollectionAnimation.Count - 1) > index)
                {
                    SetAnimation(index + 1);
                }
                else
                {
                    StartMoveAction();
                    
                }
                
            });
        }
        else
        {
            if ((CollectionAnimation.Count - 1) > index)
            {
                SetAnimation(index + 1);
            }
            else
            {
                StartMoveAction();

          
               
            }
        }
    }

    public void StartMoveAction()
    {
        // Without a Move level nothing runs, so isCollectionTime is left as SetAnimation set it.
        if (CollectionLevels[0] > 0)
        {
            StartCoroutine(
           GetCurrentCollectionEffect(
               Collections[0].gameObject, 1, 0.5f,
               Collection.Move, 0.5f, false,
               ()=> {
                   CollectionEffects[0].SetActive(true);
                   Singleton<SoundManager>.Instance.PlayEffect("object_down");
               },
               () => {

                   int result = MatchManager.Instance.CollectionAddMove();
                   Singleton<SoundManager>.Instance.PlayEffect("collectjewel");
                   EffectManager.Instance.BrustEffect_CollectionEffect(
                       UI_ThreeMatch.Instance.MoveLabel.transform.position
                   );
               },
               () => {
                   CollectionEffects[0].SetActive(false);
                   MatchManager.Instance.isCollectionTime = false;
               }));
        }
    }

    /// <summary>
    /// Unlike the move action, this has no level check here. GetCurrentCollectionEffect ends at
    /// once for level 0, so in that case CollectionBonusTime is not called.
    /// </summary>
    public void StartScoreAction()
    {
        StartCoroutine(
           GetCurrentCollectionEffect(
               Collections[2].gameObject, 1, 0.7f,
               Collection.Score, 0.5f, false,
               () => {
                   CollectionEffects[2].SetActive(true);
                   
                   Singleton<SoundManager>.Instance.PlayEffect("object_down");
               },
               () => {

                   int result = MatchManager.Instance.CollectionAddScore();
                    Singleton<SoundManager>.Instance.PlayEffect("collectjewel");
                   EffectManager.Instance.BrustEffect_CollectionEffect(
                       UI_ThreeMatch.Instance.ScoreLabel.transform.position
                   );

               },
               () => {
                   CollectionEffects[2].SetActive(false);
                   MatchManager.Instance.isCollectionTime = false;
                   MatchManager.Instance.CollectionBonusTime();
               }));
    }


    /// <summary>
    /// Calls baction once, then spawns count pooled items, waiting _time between spawns. Each item
    /// flies to its label in sequence seconds and calls saction on landing. action runs after the
    /// last wait; for Score, the 0.7 s wait outlasts the 0.5 s flight, so the item lands first.
    /// </summary>
    public IEnumerator GetCurrentCollectionEffect(
        GameObject target, int count, float _time, 
        Collection kind, float sequence, bool scale, 
        System.Action baction, System.Action saction, System.Action action)
    {
        if (CollectionLevels[(int)kind] <= 0)
            yield break;

        baction.Invoke();

        for (int i = 0; i < count; i++)
        {

            GameObject sr = ObjectPool.Instance.GetObject(PF_GetCollectionItem, target.transform);
            sr.transform.localScale = Vector3.one;
            Vector3 FirstPos = target.transform.position;
            sr.transform.position = FirstPos;
            sr.transform.localEulerAngles = Vector3.zero;
            Vector3 EndPos = Vector3.zero;
            // Gold has no case, so its items would fly to the world origin.
            switch (kind)
            {
                case Collection.Move:
                    EndPos = UI_ThreeMatch.Instance.MoveLabel.transform.position;
                    break;
                case Collection.Score:
                    EndPos = UI_ThreeMatch.Instance.ScoreLabel.transform.position;
                    break;

            }

            Sequence seq = DOTween.Sequence();

            seq.Append(
               sr.transform.DOMove(EndPos, sequence)
            );
            seq.OnComplete(() =>
            {
                saction.Invoke();
                ObjectPool.Instance.Restore(sr.gameObject);
                
            });

            yield return new WaitForSeconds(_time);
        }
        action.Invoke();
    }
}
