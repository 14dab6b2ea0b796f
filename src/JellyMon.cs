/*
 * A jellymon fills up as it eats and switches to a full body with a touch effect once its eat
 * counter reaches 11. Tapping a full jellymon stores it in the static m_BurstJellyMon and puts the
 * match into JellyMonDrop touch state. JellyMonDrop then flies it to a chosen board, runs the
 * jellymon ability there and spawns a fresh jellymon on that board with a random color. The
 * statics m_BurstJellyMon and JellyMon_Fly are shared by all instances, so only one jellymon can
 * be selected or in flight at a time.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JellyMon : Item
{
    public List<Sprite> List_EatSprite_1;
    public List<Sprite> List_EatSprite_2;
    public List<Sprite> List_EatSprite_3;
    public List<Sprite> List_EatSprite_4;
    public List<Sprite> List_EatSprite_5;
    public List<Sprite> List_EatSprite_6;
    [HideInInspector]
    public int m_EatCnt;
    /// <summary>
    /// Six eat animations, filled in Awake in the order List_EatSprite_1 to List_EatSprite_6.
    /// </summary>
    private List<List<Sprite>> List_EatAnim = new List<List<Sprite>>();
    private List<List<Sprite>> List_FlyAnim = new List<List<Sprite>>();
    /// <summary>
    /// Starts true, so Update also runs FullCheck once after the first time the sprite animation is
    /// found disabled.
    /// </summary>
    private bool EatAnim = true;
    public GameObject m_Body;
    public GameObject m_FullBody;
    public List<SpriteRenderer> m_FullBodyList;
    public List<Sprite> List_FullBody;
    public List<Sprite> List_FullArm;
    public List<Sprite> List_FullHead;
    private UI2DSpriteAnimation SpriteAnim;
    private ParticleSystem TouchEffect;
    private const int MaxEatCnt = 11;
    public static JellyMon m_BurstJellyMon = null;
    public static bool JellyMon_Fly = false;
    public static bool firstFullJellyMon = true;

    /// <summary>
    /// Ten EatCount calls leave this false; the eleventh makes it true.
    /// </summary>
    public bool m_IsFull => this.m_EatCnt >= MaxEatCnt;

    public override void Awake()
    {
        base.Awake();
        this.List_EatAnim.Add(this.List_EatSprite_1);
        this.List_EatAnim.Add(this.List_EatSprite_2);
        this.List_EatAnim.Add(this.List_EatSprite_3);
        this.List_EatAnim.Add(this.List_EatSprite_4);
        this.List_EatAnim.Add(this.List_EatSprite_5);
        this.List_EatAnim.Add(this.List_EatSprite_6);
        this.SpriteAnim = GetComponentInChildren<UI2DSpriteAnimation>();
        this.TouchEffect = GetComponentInChildren<ParticleSystem>(true);
    }

    public override void Init(
      Board board,
      ItemType type,
      ColorType color,
      int val = 0,
      bool copy = false)
    {
        // Zeroed before base.Init so that m_IsFull reads false during anything base.Init does.
        // Clearing the static selection drops any pending pick whenever any jellymon is
        // initialized.
        this.m_EatCnt = 0;
        base.Init(board, type, color, val, false);
        JellyMon.m_BurstJellyMon = null;
        this.TouchEffect.gameObject.SetActive(false);
        this.m_Body.SetActive(true);
        this.m_FullBody.SetActive(false);
    }

    public override void Brust(Action Complete)
    {
        base.Brust(Complete);
        StartCoroutine(this.CoroutineBurst(Complete));
    }

    /// <summary>
    /// When full, hides the normal body and shows the full body playing its animation, with sprites
    /// chosen by index. In both cases the index also picks which eat-animation frames are loaded.
    /// </summary>
    public override void SetSprite(int index)
    {
        if (this.m_IsFull)
        {
            this.m_Body.SetActive(false);
            this.m_FullBody.GetComponent<Animator>().Play("Bear");
            this.m_FullBody.SetActive(true);
            this.Animation_FullSet(index);
        }
        else
            base.SetSprite(index);
        this.SpriteAnim.frames = this.List_EatAnim[index].ToArray();
    }

    public IEnumerator CoroutineBurst(Action Complete)
    {
        yield return null;
    }

    public void Animation_FullSet(int index)
    {
        // m_FullBodyList needs at least four renderers: head, body and two arms that share one arm
        // sprite.
        this.m_FullBodyList[0].sprite = this.List_FullHead[index];
        this.m_FullBodyList[1].sprite = this.List_FullBody[index];
        this.m_FullBodyList[2].sprite = this.List_FullArm[index];
        this.m_FullBodyList[3].sprite = this.List_FullArm[index];
    }

    public void Animation_Eat()
    {
        this.EatAnim = true;
        // The color value minus one picks the animation, so a color of 1 loads List_EatSprite_1.
        this.SpriteAnim.frames = this.List_EatAnim[(int)(this.m_Color - 1)].ToArray();
        this.SpriteAnim.loop = false;
        this.SpriteAnim.ResetToBeginning();
        this.SpriteAnim.Play();
        Singleton<SoundManager>.Instance.PlayEffect("jellymon_eat");
    }

    public void Animation_Fly() => this.m_FullBody.GetComponent<Animator>().Play("Bear_Fly");

    public void Animation_Stop() => this.SpriteAnim.Pause();

    public void Update()
    {
        // Runs once per eat animation. After Animation_Eat sets the flag, this waits until the
        // animation component is disabled, then clears the flag and checks fullness.
        if (!this.EatAnim || this.SpriteAnim.enabled)
            return;
        this.EatAnim = false;
        this.FullCheck();
    }

    public void EatCount() => ++this.m_EatCnt;

    public void FullCheck()
    {
        if (this.m_EatCnt < MaxEatCnt)
            return;
        this.SetFullSprite();
    }

    /// <summary>
    /// Takes over another jellymon's eat count and applies the full look if that count is already
    /// 11 or more.
    /// </summary>
    public void CopyJellyMon(int eatcnt)
    {
        this.m_EatCnt = eatcnt;
        this.FullCheck();
    }

    public void SetFullSprite()
    {
        this.SetColor(this.m_Color);
        this.TouchEffect.gameObject.SetActive(true);
        // The tutorial coroutine runs only for the first jellymon to become full in stage 323;
        // nothing in this class sets the flag back to true.
        if (!JellyMon.firstFullJellyMon || this.m_MatchMgr.m_StageIndex != 323)
            return;
        JellyMon.firstFullJellyMon = false;
        StartCoroutine(this.Co_Tutorial_323_11());
    }

    private IEnumerator Co_Tutorial_323_11()
    {
        yield return null;
    }

    public override void OnMouseUp()
    {
        // Taps count only while the match is Playing and in the Move step.
        if (this.m_MatchMgr.m_MatchState != MatchState.Playing || this.m_MatchMgr.m_StepType != StepType.Move)
            return;
        base.OnMouseUp();
        // Only a full jellymon responds, and not while switching or while any jellymon is flying.
        // The first tap selects this one and enters JellyMonDrop; a tap while a jellymon is
        // already selected cancels the selection and returns to Switching.
        if (Item.SwitchingTouch || !this.m_IsFull || JellyMon.JellyMon_Fly)
            return;
        if (JellyMon.m_BurstJellyMon == null)
        {
            this.m_UIMgr.JellyMon_Select(true);
            this.m_MatchMgr.SetTouchState(TouchState.JellyMonDrop);
            JellyMon.m_BurstJellyMon = this;
        }
        else
        {
            this.m_UIMgr.JellyMon_Select(false);
            this.m_MatchMgr.SetTouchState(TouchState.Switching);
            JellyMon.m_BurstJellyMon = null;
        }
    }

    /// <summary>
    /// Expects m_BurstJellyMon to have been set by OnMouseUp, and refuses a target board that
    /// already holds a jellymon.
    /// </summary>
    public static void JellyMonDrop(Board bd)
    {
        if (Item.SwitchingTouch || JellyMon.JellyMon_Fly || bd.m_Item is JellyMon)
            return;
        JellyMon.JellyMon_Fly = true;
        JellyMon.m_BurstJellyMon.Animation_Fly();
        JellyMon.m_BurstJellyMon.TouchEffect.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlayEffect("jellymon_jump");
        UI_ThreeMatch.Instance.JellyMon_Select(false);
        // The jellymon and the target position are both offset one unit along negative z, so the
        // flight keeps the same depth offset.
        JellyMon.m_BurstJellyMon.transform.position += new Vector3(0.0f, 0.0f, -1f);
        Vector3 pos = bd.transform.position + new Vector3(0.0f, 0.0f, -1f);
        Sequence s = DOTween.Sequence();
        // The timeline lasts one second. Scale grows to 2 over the first half with OutCubic and
        // shrinks back to 1 over the second half with InCubic, while the move runs linearly for
        // the whole second.
        s.Insert(0.0f, JellyMon.m_BurstJellyMon.transform.DOScale(2f, 0.5f).SetEase(Ease.OutCubic));
        s.Insert(0.5f, JellyMon.m_BurstJellyMon.transform.DOScale(1f, 0.5f).SetEase(Ease.InCubic));
        s.Insert(0.0f, JellyMon.m_BurstJellyMon.transform.DOMove(pos, 1f, false).SetEase(Ease.Linear));
        s.OnComplete(() =>
        {
            JellyMon.JellyMon_Fly = false;
            MatchManager.Instance.SetTouchState(TouchState.Switching);
            // The jam check reads the jellymon's own board; m_Board still refers to the board it
            // left, because the flight only moves the transform.
            if (JellyMon.m_BurstJellyMon.m_Board.m_IsJamBoard)
                bd.JamPanelCreate(0.0f);
            JellyMon.m_BurstJellyMon.Animation_Stop();
            // The flown jellymon is emptied and recolored before the ability runs. The random
            // color is kept so the jellymon spawned on the target gets the same one.
            ColorType colorRandom = JellyMon.m_BurstJellyMon.GetColorRandom();
            JellyMon.m_BurstJellyMon.m_EatCnt = 0;
            JellyMon.m_BurstJellyMon.SetColor(colorRandom);
            AbilityManager.Instance.Ability_JellyMon(bd, 1, () =>
            {
                // Destroys the item on the source board, clears the selection, then spawns the new
                // jellymon on the target board.
                JellyMon.m_BurstJellyMon.m_Board.ItemDestroy();
                JellyMon.m_BurstJellyMon = null;
                bd.GenItem(ItemType.JellyMon, colorRandom, 0);
            });
        });
    }

    /// <summary>
    /// Same landing steps as JellyMonDrop, but with no flight, scaling, sound, UI deselection or
    /// animation stop. The sequence has no tweens inserted, so only its completion callback
    /// matters.
    /// </summary>
    public static void JellyMonDrop_Auto(Board bd)
    {
        if (Item.SwitchingTouch || JellyMon.JellyMon_Fly || bd.m_Item is JellyMon)
            return;
        JellyMon.JellyMon_Fly = true;
        JellyMon.m_BurstJellyMon.transform.position += new Vector3(0.0f, 0.0f, -1f);
        DOTween.Sequence().OnComplete(() =>
        {
            JellyMon.JellyMon_Fly = false;
            MatchManager.Instance.SetTouchState(TouchState.Switching);
            if (JellyMon.m_BurstJellyMon.m_Board.m_IsJamBoard)
                bd.JamPanelCreate(0.0f);
            ColorType colorRandom = JellyMon.m_BurstJellyMon.GetColorRandom();
            JellyMon.m_BurstJellyMon.m_EatCnt = 0;
            JellyMon.m_BurstJellyMon.SetColor(colorRandom);
            AbilityManager.Instance.Ability_JellyMon(bd, 1, () =>
            {
                JellyMon.m_BurstJellyMon.m_Board.ItemDestroy();
                JellyMon.m_BurstJellyMon = null;
                bd.GenItem(ItemType.JellyMon, colorRandom, 0);
            });
        });
    }
}
