/*
 * Runs the ad reward popup: Init checks that an ad is ready, resets the item sprites and starts
 * the idle box animation. A tap on the box shows a full-screen ad. The ad's completion callback
 * starts a coroutine that shakes the box, bursts it open, rolls one or two reward items with
 * random colors and shows their sprites. The rolled types and colors go to
 * MatchManager.AD_BonusItem, and ItemEffect is the callback that moves each sprite to a board
 * position. Every exit goes through OnClickSkip, which pops the popup and sets the match back to
 * Playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ADPresentPopup : BackClickPop
{
    /// <summary>
    /// Groups one part of the gift box with its tweens; setBoxAnimation uses rotation and scale on
    /// the whole box, position and rotation on the top, and position only on the bottom.
    /// </summary>
    [System.Serializable]
    public struct objectTween
    {
        public Transform transform_object;
        public TweenPosition tween_position;
        public TweenRotation tween_rotation;
        public TweenScale tween_scale;
    }

    public enum eBoxAnimationType
    {
        NORMAL,
        SHAKE,
        EXPLOSION,
    }

    public GameObject object_bg;

    public UISprite[] ui_sprite_items;

    public objectTween object_tween_giftbox;
    public objectTween object_tween_giftbox_top;
    public objectTween object_tween_giftbox_bottom;

    public GameObject effect_normal_box;
    public GameObject effect_shake_box;
    public GameObject effect_smoke_box;

    /// <summary>
    /// Cleared on the first box tap, so repeated taps during the ad or the animation do nothing;
    /// only Init sets it back.
    /// </summary>
    private bool CanUse = true;

    private bool is_playing_box_animation = false;
    private bool is_playing_item_effect_animation = false;

    // is_playing_box_animation은 쓰이지 않음 , is_playing_item_effect_animation은 true일때 다음 이펙트 실행 x

    private float delay_animation = 1f;
    /// <summary>
    /// Both values are in seconds. delay_animation separates the box animation steps, and
    /// delay_item_effect is how long the item flight runs before the popup closes.
    /// </summary>
    private float delay_item_effect = 1f;

    // 광고 보상 PROB 관련
    private const int adpresent_item_count_prob_one = 65;
    /// <summary>
    /// Percent weights for one and two reward items, compared against a roll from 0 to 99 in
    /// GetRandomCount.
    /// </summary>
    private const int adpresent_item_count_prob_two = 35;
    // prob_one과 prob_two로 아이템 개수 결정
    ItemType[] randomItemTypes;
    /// <summary>
    /// Filled by GetSpecialItem and index-aligned: entry i of each array describes the same reward
    /// item.
    /// </summary>
    ColorType[] randomColorTypes;

    public void Init()
    {
        // With no ad available the popup closes at once, and none of the resets below run.
        if (AdManager.Instance.IsAdReady == false)
        {
            OnClickSkip();
            return;
        }
        CanUse = true;
        is_playing_box_animation = false;
        is_playing_item_effect_animation = false;

        // init시 객체들 초기화 ( 객체 Active, 좌표 초기화 등 )
        object_bg.SetActive(true);
        foreach(UISprite item in ui_sprite_items)
        {
            item.gameObject.SetActive(false);
            // Position and both tween ends are zeroed, so each sprite sits at its parent's origin
            // until ItemEffect sets a new target.
            item.transform.localPosition = item.GetComponent<TweenPosition>().from = item.GetComponent<TweenPosition>().to = Vector3.zero;
        }

        //Firebase log
        FirebaseManager.Instance.LogEvent_ADChoice("ADPresent", "Shown", MatchManager.Instance.m_StageIndex);
        setBoxAnimation(eBoxAnimationType.NORMAL);
        // Box Animation normal로 시작
    }

    private void setBoxAnimation(eBoxAnimationType animationType)
    {
        // Every call first stops all box tweens, snaps each part back to its rest pose and hides
        // all three effects, so only the case chosen below is active afterwards.
        object_tween_giftbox.tween_rotation.enabled = object_tween_giftbox.tween_scale.enabled = false;
        object_tween_giftbox.transform_object.eulerAngles = Vector3.zero;
        object_tween_giftbox.transform_object.localScale = Vector3.one;

        object_tween_giftbox_top.tween_position.enabled = object_tween_giftbox_top.tween_rotation.enabled = false;
        // The rest position of the top and bottom is their tween_position.from.
        object_tween_giftbox_top.transform_object.localPosition = object_tween_giftbox_top.tween_position.from;
        object_tween_giftbox_top.transform_object.eulerAngles = Vector3.zero;

        object_tween_giftbox_bottom.tween_position.enabled = false;
        object_tween_giftbox_bottom.transform_object.localPosition = object_tween_giftbox_bottom.tween_position.from;

        effect_normal_box.SetActive(false);
        effect_shake_box.SetActive(false);
        effect_smoke_box.SetActive(false);
        
        switch (animationType)
        {
            case eBoxAnimationType.NORMAL:
                // ResetToBeginning before enabling makes each tween replay from its start instead
                // of resuming where it was disabled.
                object_tween_giftbox_top.tween_rotation.ResetToBeginning();
                object_tween_giftbox_top.tween_rotation.enabled = true;
                effect_normal_box.SetActive(true);
                effect_normal_box.GetComponent<ParticleSystem>().Play();
                break;
            case eBoxAnimationType.SHAKE:
                object_tween_giftbox.tween_rotation.ResetToBeginning();
                object_tween_giftbox.tween_scale.ResetToBeginning();
                object_tween_giftbox.tween_rotation.enabled = object_tween_giftbox.tween_scale.enabled = true;
                effect_shake_box.SetActive(true);
                effect_shake_box.GetComponent<ParticleSystem>().Play();
                break;
            case eBoxAnimationType.EXPLOSION:
                object_tween_giftbox_top.tween_position.ResetToBeginning();
                object_tween_giftbox_bottom.tween_position.ResetToBeginning();
                object_tween_giftbox_top.tween_position.enabled = object_tween_giftbox_bottom.tween_position.enabled = true;
                effect_smoke_box.SetActive(true);
                effect_smoke_box.GetComponent<ParticleSystem>().Play();
                break;
        }


    }

    public void OnClickBox()
    {
        if (CanUse == false)
        {
            return;
        }
        CanUse = false;

        // The reward sequence starts only from the ad's completion callback.
        AdMob_Manager.Instance.AdMob_FullAd_Show(() =>
        {
            completeFullAdShow();
        });
    }

    private void completeFullAdShow()
    {
        FirebaseManager.Instance.LogEvent_ADChoice("ADPresent", "Clicked", MatchManager.Instance.m_StageIndex);

        StartCoroutine(StartBoxAnimation());

    }

    // ADPresent popup 상자를 열었을 때의 animation 진행
    private IEnumerator StartBoxAnimation()
    {
        is_playing_box_animation = true;
        // SHAKE -> 상자의 tween rotation true, tween scale true, effect shake_box
        setBoxAnimation(eBoxAnimationType.SHAKE);
        // The shake plays for delay_animation seconds, 1 by default, before the box bursts.
        yield return new WaitForSeconds(delay_animation);
        // EXPLOSION -> 상자의 tween rotation false, tween scale false, effect_normal/shake_box를 비활성화하고, tween position true
        // 상자 윗부분과 아랫부분의 tween position true, effect smoke_box
        setBoxAnimation(eBoxAnimationType.EXPLOSION);
        // Items are rolled and their sprites shown while the burst plays. This must happen before
        // AD_BonusItem below reads the arrays.
        GetSpecialItem();
        //COUNT, RANDOM TYPES, COLORS
        // count를 기반으로 item의 sprite 정하기
        yield return new WaitForSeconds(delay_animation);
        object_bg.SetActive(false);
        // ItemEffect is handed over as the callback that takes a list of board positions.
        MatchManager.Instance.AD_BonusItem(ItemEffect, delay_animation, randomItemTypes, randomColorTypes);
        yield return null;
    }

    private int GetRandomCount()
    {
        // 광고 보상 item 개수 결정 (확률에 의존)
        int rate = Random.Range(0, 100);
        // Example: a roll of 40 is below 65 and gives one item; a roll of 80 is below 65 + 35 and
        // gives two.
        if (rate < adpresent_item_count_prob_one)
        {
            return 1;
        }
        else if (rate < adpresent_item_count_prob_one + adpresent_item_count_prob_two)
        {
            return 2;
        }
        else
        {
            return Random.Range(1, 3);
        }
    }

    private ItemType GetItemType()
    {
        // 광고보상으로 주어지는 item 타입 결정 (확률에 의존)
        int total = Random.Range(0, ADPresentData.total_prob);
        // Random.Range with ints excludes the upper bound, so the roll runs from 0 to total_prob -
        // 1 and is passed to the table lookup.
        return Singleton<TableDataManager>.Instance.GetADPresent(total).item_type;
    }

    private ColorType GetAppearColorType()
    {
        // 현재 등장 블럭중 하나를
        return MatchManager.Instance.m_AppearColor[Random.Range(0, MatchManager.Instance.m_AppearColor.Count)];
    }

    private void GetSpecialItem()
    {
        // 어떤 아이템을 줄것인지 개수를 알아낸다.
        int Count = GetRandomCount();

        // 지급할 아이템으로 뭘 줄건지 결정
        randomItemTypes = new ItemType[Count];
        randomColorTypes = new ColorType[Count];

        // 어떤 아이템을 줄것인지 결정
        for (int i = 0; i < Count; ++i)
        {
            randomItemTypes[i] = GetItemType();
            randomColorTypes[i] = GetAppearColorType();

        }

        // 아이템 배너 생성한다.
        for (int i = 0; i < ui_sprite_items.Length; ++i)
        {
            // Sprites beyond the rolled count are hidden, so with Count 1 only the first sprite
            // shows.
            if (i < Count)
            {
                ui_sprite_items[i].spriteName = GetItemString(randomItemTypes[i], randomColorTypes[i]).ToLower();
                ui_sprite_items[i].gameObject.SetActive(true);
            }
            else
            {
                ui_sprite_items[i].gameObject.SetActive(false);
            }
        }
    }

    private string GetItemString(ItemType item_type, ColorType color_type)
    {
        string file_dir = string.Empty;

        switch (item_type)
        {
            case ItemType.Butterfly:
                file_dir = "item_butterfly{0}_01";
                break;
            case ItemType.Line_X:
                file_dir = "item_0{0}_Line_X";
                break;
            case ItemType.Line_Y:
                file_dir = "item_0{0}_Line_Y";
                break;
            case ItemType.Line_C:
                file_dir = "item_0{0}_Line_C";
                break;
            case ItemType.Bomb:
                file_dir = "item_0{0}_Bomb";
                break;
            case ItemType.Rainbow:
                // Rainbow ignores the color. Any type without a case leaves file_dir empty and
                // yields an empty string.
                return "item_rainbow";
        }

        // {0} takes the numeric color value; for example, Bomb with color value 3 gives
        // item_03_Bomb, which the caller lowers to item_03_bomb.
        return string.Format(file_dir, (int)color_type);

    }

    private void ItemEffect(List<Vector3> boardPositions)
    {
        for (int i = 0; i < boardPositions.Count; ++i)
        {
            // Positions beyond the number of sprites are logged and skipped.
            if (ui_sprite_items.Length <= i)
            {
                Debug.LogError("MoveItems Not contain  : " + i);
                continue;
            }

            // 3d 공간에서의 position을 2d 스크린 좌표로 바꾸고, 이를 월드좌표로 변환
            Vector3 item_position = boardPositions[i];
            // The board position goes through the match camera to screen space, then through the
            // UI camera back to world space, so the UI sprite lines up with the board point on
            // screen.
            Vector3 screenPoint = GameManager.Instance.MatchCamera.WorldToScreenPoint(item_position);
            Vector3 posUIView = GameManager.Instance.UICamera.ScreenToWorldPoint(screenPoint);

            ui_sprite_items[i].transform.localPosition = ui_sprite_items[i].GetComponent<TweenPosition>().from = Vector3.zero;
            // The target is taken in the sprite's own local space via InverseTransformPoint, while
            // from stays zero to match the local position set just above.
            ui_sprite_items[i].GetComponent<TweenPosition>().to = ui_sprite_items[i].transform.InverseTransformPoint(posUIView);
            ui_sprite_items[i].GetComponent<TweenPosition>().ResetToBeginning();
            ui_sprite_items[i].GetComponent<TweenPosition>().enabled = true;
        }

        // The flag keeps repeated callbacks from starting a second close timer; only Init clears
        // it.
        if(is_playing_item_effect_animation == false)
        {
            is_playing_item_effect_animation = true;
            StartCoroutine(afterItemEffect());
        }
    }

    //아이템 연출 종료후
    IEnumerator afterItemEffect()
    {
        // Waits delay_item_effect seconds, 1 by default, before closing.
        yield return new WaitForSeconds(delay_item_effect);
        OnClickSkip(); //아이템이 온전히 사라지면 이펙트 제거
    }

    public override void BackButtonClick()
    {
        OnClickSkip();
    }
    /// <summary>
    /// Shared exit for skip, the back button, an ad that is not ready and the end of the item
    /// effect.
    /// </summary>
    public void OnClickSkip()
    {
        Popup_Manager.INSTANCE.Popup_Pop();
        MatchManager.Instance.SetMatchState(MatchState.Playing);
    }


}
