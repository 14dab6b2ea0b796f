/*
 * Builds and drives a vertical world map of stage buttons laid along several motion paths, one
 * path per part. Start counts the stage points on each path (control points whose z is 0), Init
 * turns the saved part and stage from GameManager into one running stage number, and StageSetting
 * spawns a StageItem per point, choosing locked, button, gold box, stars and star gate from table
 * and save data. After a level, GoldBoxAchive or DirNextStage advance that number, moveCharacter
 * animates the character along the path, and progress is saved through SecurityPlayerPrefs before
 * the next level starts. Start must run before Init, because Init and StageSetting read
 * StageCount.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;


public class StageItemManager : MonoBehaviour {
    public int nowPart;
    public StageItem StageItem;
    public GameObject Character;
    public float speed;
    public GameObject worldmap;
    public UIPanel panel;
    public GameObject[] part;
    public MotionPath TestPath;

    public int Gold;
    public int NeedStar;
    public int NowStar;
    public bool goldboxchk = false;
    public bool nextplaychk = false;
    public int rewardstar;

    public int nowplaystage = 0;
    public bool stageclickchk = false;
    public bool carportclick = false;
    public GameObject nowworldpostion;
    public bool stagestarchange;
    public bool laststagechk;

    public bool charactermovechk = false;

    /// <summary>
    /// Assigned in Awake, so if several managers exist, the last one to wake is the one every
    /// static caller reaches.
    /// </summary>
    public static StageItemManager Instance;
    public GameManager m_GameMgr;
    public MotionPath[] motionPath;

    /// <summary>
    /// Number of stage points (control points with z == 0) on each motion path, filled in Start and
    /// indexed by part.
    /// </summary>
    public int[] StageCount;
    /// <summary>
    /// Total stage buttons across all parts: one per stage point, minus one per part for the end
    /// point StageSetting skips when it is the path's last control point.
    /// </summary>
    public int MaxStage;

    public int CurrentPart;
    public int CurrentStage;
    /// <summary>
    /// Zero-based stage number counted across all parts; table and save lookups use TotalnowStage +
    /// 1 as the stage id.
    /// </summary>
    public int TotalnowStage;

    public bool playExitchk = false;

    public ParticleSystem arrivedeffect;

    [SerializeField]
    private StagePreview m_StagePreview;

    /// <summary>
    /// Locked-ahead stages that still have an unclaimed gold box, rebuilt by StageSetting and read
    /// by GoldBoxAchive and DirNextStage.
    /// </summary>
    private List<StageItem> GoldBoxStage = new List<StageItem>();
    /// <summary>
    /// Stages at or after the current one whose NeedStar is above zero, searched by GateWayChk and
    /// by the unlock loop in StageSetting.
    /// </summary>
    private List<StageItem> GateWayStage = new List<StageItem>();
    /// <summary>
    /// Every spawned StageItem in stage-number order, so a running stage number can be used
    /// directly as an index.
    /// </summary>
    private List<StageItem> TotalStage = new List<StageItem>();

    private void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        // Sized to the path count so StageCount[i] starts at zero for each part before the
        // counting loop adds to it.
        StageCount = new int[motionPath.Length];

        // 전체파트와 파트 당 총 스테이지 갯수를 세고 맥스 스테이지를 구한다.
        for (int i = 0; i < motionPath.Length; i++)
        {

            // stageindex maps the n-th stage of a part to its control point index; for z values
            // [0, 5, 0, 0] it becomes [0, 2, 3, ...] and StageCount is 3.
            motionPath[i].stageindex = new int[motionPath[i].controlPoints.Length];

            for (int j = 0; j < motionPath[i].controlPoints.Length; j++)
            {
                if (motionPath[i].controlPoints[j].z == 0)
                {

                    motionPath[i].stageindex[StageCount[i]] = j;
                    StageCount[i]++;
                    MaxStage++;
                }
            }
        }
        // Removes one per part for the path's final stage point, which gets no button of its own.
        MaxStage -= motionPath.Length;
    }

    public void Init()
    {
        // 게임매니저의 테이터를 불러와 스테이지 셋팅에 쓰일 파트와 스테이지 갯수를 불러온다.
        m_GameMgr = GameManager.Instance;

        CurrentPart = m_GameMgr.m_GameData.CurrentPart;
        CurrentStage = m_GameMgr.m_GameData.CurrentStage;

        TotalnowStage = 0;
        for (int i = 0; i < motionPath.Length; i++)
        {
            // Only parts before the saved part add their stages; the saved part contributes
            // CurrentStage at the end. With StageCount {6, 8}, part 1 and stage 2, the result is 5
            // + 2 = 7.
            if (CurrentPart > i)
            {
                TotalnowStage += StageCount[i] - 1;
            }
        }
        TotalnowStage += CurrentStage;

        arrivedeffect.Stop();
        arrivedeffect.gameObject.SetActive(false);
        stagestarchange = false;
        playExitchk = false;

        StageSetting();
    }

    public void StageSetting()
    {
        // A negative saved part means there is nothing to build, and the lists keep their old
        // contents.
        if (CurrentPart < 0) return;

        GoldBoxStage.Clear();
        GateWayStage.Clear();

        // 부모객체 에서 이미 생성된 객체가 있다면 지우고 시작
        for (int i = 0; i < TotalStage.Count; i++)
        {
            // Destroys the buttons from an earlier build, so calling StageSetting again does not
            // stack duplicates under the part objects.
            Destroy(TotalStage[i].gameObject);
        }
        TotalStage.Clear();

        string str = string.Empty;
        // Running count across all parts, so stage numbers continue from one part into the next
        // instead of restarting at zero.
        int needstagecnt = 0;
        bool lockchk = false;

        for (int i = 0; i < motionPath.Length; i++)
        {
            for (int j = 0; j < motionPath[i].controlPoints.Length; j++)
            {
                // A path without stage points is skipped entirely and adds no stage numbers.
                if (StageCount[i] <= 0)
                {
                    break;
                }
                if (motionPath[i].controlPoints[j].z == 0)
                {
                    // The last control point, even when it is a stage point, gets no button; this
                    // is why Init and Start subtract one per part.
                    if (j == motionPath[i].controlPoints.Length - 1) break;

                    StageItem newstageitem = Instantiate(StageItem);

                    newstageitem.theme = i;

                    newstageitem.transform.parent = part[i].transform;
                    // Control points are local to the path, so the path's own local offset is
                    // added to place the button inside the part object.
                    newstageitem.gameObject.transform.localPosition = motionPath[i].controlPoints[j] + motionPath[i].transform.localPosition;

                    newstageitem.StageNumber = needstagecnt;
                    newstageitem.stagePart = i;
                    newstageitem.StageNumberSetting();

                    str = string.Empty;
                    //각 스테이지에 골드박스가 있다면 가져온다

                    if (newstageitem.StageNumber >= TotalnowStage)
                    {
                        // Only a stage that has a table row and no best-star record yet gets its
                        // box, so a stage cleared earlier shows no box again.
                        if (Singleton<TableDataManager>.Instance.m_GoldBoxStage.Find(r => r.stage == newstageitem.StageNumber + 1) != null
                        && GameManager.Instance.m_GameData.GetBestStarCount(newstageitem.StageNumber + 1) <= 0)
                        {
                            newstageitem.gold = Singleton<TableDataManager>.Instance.m_GoldBoxStage.Find(r => r.stage == newstageitem.StageNumber + 1).gold;
                            newstageitem.GoldBoxSetting();
                            GoldBoxStage.Add(newstageitem);
                        }
                        // Stages with a 1_gateway row (NeedStar from StageNumberSetting) are the star gates.
                        if (newstageitem.NeedStar > 0)
                            GateWayStage.Add(newstageitem);

                        // Reset for every item, because earlier items may have left it true.
                        lockchk = false;
                        // Only stages after the current one are locked; the current stage itself
                        // is playable and gets a button sprite below.
                        if (newstageitem.StageNumber > TotalnowStage)
                        {
                            lockchk = true;

                            switch (GameManager.Instance.m_WorldData.m_DicMissionType[(newstageitem.StageNumber + 1).ToString()])
                            {
                                case MissionType.OrderN:
                                case MissionType.OrderS:
                                    str = "g0";
                                    break;

                                case MissionType.Wafer:
                                    str = "g1";
                                    break;

                                case MissionType.Food:
                                    str = "g2";
                                    break;

                                case MissionType.Bear:
                                    str = "g3";
                                    break;

                                case MissionType.IceCream:
                                    str = "g4";
                                    break;

                                case MissionType.Jam:
                                    str = "g5";
                                    break;

                                case MissionType.Stele:
                                    str = "g6";
                                    break;
                            }

                            str = "g0";

                        }

                    }

                    // Unlocked stages show their best star count when they have one and a button
                    // sprite chosen from their mission type.
                    if (!lockchk)
                    {
                        if (GameManager.Instance.m_GameData.GetBestStarCount(newstageitem.StageNumber+1) > 0)
                        {
                            newstageitem.stagestarsetting(GameManager.Instance.m_GameData.GetBestStarCount(newstageitem.StageNumber+1));
                        }

                        switch (GameManager.Instance.m_WorldData.m_DicMissionType[(newstageitem.StageNumber + 1).ToString()])
                        {
                            case MissionType.OrderN:
                            case MissionType.OrderS:
                                str = "button0";
                                break;

                            case MissionType.Wafer:
                                str = "button1";
                                break;

                            case MissionType.Food:
                                str = "button2";
                                break;

                            case MissionType.Bear:
                                str = "button3";
                                break;

                            case MissionType.IceCream:
                                str = "button4";
                                break;

                            case MissionType.Jam:
                                str = "button5";
                                break;

                            case MissionType.Stele:
                                str = "button6";
                                break;
                        }
                    }

                    // str was cleared for this item earlier, so a mission type missing from the
                    // switches leaves the sprite name empty.
                    newstageitem.BGSetting(str, false);
                    newstageitem.transform.localScale = Vector3.one;
                    newstageitem.gameObject.SetActive(true);
                    TotalStage.Add(newstageitem);

                    needstagecnt++;
                }
            }
        }
        //완성된 다음 스테이지 해제하기

        for (int k = 0; k < TotalStage.Count; k++)
        {
            // Moves on to the next part when the current stage already has stars, is the last
            // playable stage of a part that is not the final one, and no gate blocks the way. With
            // StageCount[0] = 6, CurrentStage 4 passes because 4 + 1 >= 5.
            if (TotalnowStage == TotalStage[k].StageNumber 
                && TotalStage[k].acquiredStar > 0
                && CurrentPart < motionPath.Length -1
                && CurrentStage+1 >= StageCount[CurrentPart]-1
                && !GateWayStage.Exists(r => r.StageNumber == k + 1 && r.NeedStar > GameManager.Instance.m_GameData.MyStar))
            {
                TotalnowStage++;
                // TotalnowStage is raised first because CurrentStageSetting places the character
                // on the button at that number.
                CurrentStageSetting();

                switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage + 1).ToString()])
                {
                    case MissionType.OrderN:
                    case MissionType.OrderS:
                        str = "button0";
                        break;

                    case MissionType.Wafer:
                        str = "button1";
                        break;

                    case MissionType.Food:
                        str = "button2";
                        break;

                    case MissionType.Bear:
                        str = "button3";
                        break;

                    case MissionType.IceCream:
                        str = "button4";
                        break;

                    case MissionType.Jam:
                        str = "button5";
                        break;

                    case MissionType.Stele:
                        str = "button6";
                        break;
                }

                // Guarded because the newly reached stage may lie beyond the last spawned button.
                if (k + 1 < TotalStage.Count)
                {
                    TotalStage[k + 1].BGSetting(str, false);
                }
                // The saved part and stage are written again here so the next Init starts from the
                // new part.
                SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
                SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);
            }
        }
    }

    public void EnterWorldMap()
    {
        WorldMapUI.instance.mytruckpostion.gameObject.SetActive(false);
        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();
        // Refreshes laststagechk before any movement, because NextStageMove refuses to move on the
        // last stage.
        laststageitemhck();


        if (GameManager.Instance.newstageclear)
        {
            // After a new clear with no exit requested, parts are set once and the truck indicator
            // loop is not started.
            if (!playExitchk)
            {
                StartCoroutine(PartSetting(false));
            }
            else
            {
                StartCoroutine(PartSetting());
                StartCoroutine(mytruckpostionsetting());
            }
        }
        else
        {
            StartCoroutine(PartSetting());
            StartCoroutine(mytruckpostionsetting());
        }
    }
    public void laststageitemhck() {

        laststagechk = false;

        // The last button is number MaxStage - 1, so reaching it sets laststagechk. With MaxStage
        // 40, stage 39 counts as the last.
        if (MaxStage-1 <= TotalnowStage)
        {
            laststagechk = true;
        }
    }
    /// <summary>
    /// Enables the part under the camera and its two neighbours and disables the rest, every 0.2 s
    /// when loop is true or once otherwise.
    /// </summary>
    private IEnumerator PartSetting(bool loop = true)
    {
        while (true)
        {
            int cameraPart = 0;
            for (int i = 0; i < part.Length; i++)
            {
                // Assumes parts are ordered by rising local y: the scan stops at the first part
                // above the camera, and the part before it is treated as current.
                if (GameManager.Instance.WorldCamera.transform.localPosition.y > part[i].transform.localPosition.y)
                {
                    cameraPart = i;
                }
                else break;
            }

            for (int i = 0; i < part.Length; i++)
            {
                // Out-of-range neighbours such as cameraPart - 1 = -1 never match an index, so no
                // bounds check is needed.
                if (i == cameraPart || i == cameraPart - 1 || i == cameraPart + 1)
                {
                    part[i].SetActive(true);
                }
                else
                {
                    part[i].SetActive(false);
                }
            }
            if (loop)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
                break;
        }
    }

    /// <summary>
    /// Shows the truck indicator when the camera is more than 600 local units above or below the
    /// character; it runs until OnDisable stops all coroutines.
    /// </summary>
    private IEnumerator mytruckpostionsetting()
    {
        while (true)
        {
            if (Mathf.Abs(Character.transform.localPosition.y - GameManager.Instance.WorldCamera.transform.localPosition.y) > 600)
                WorldMapUI.instance.mytruckpostion.gameObject.SetActive(true);
            else
                WorldMapUI.instance.mytruckpostion.gameObject.SetActive(false);

            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Snaps the character onto the current stage's button and centres the camera on it, then
    /// refreshes active parts once.
    /// </summary>
    public void returnmypostion()
    {
        float currentlength = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage]);

        // TotalStage is indexed directly with the running stage number, which relies on the
        // buttons being spawned in stage order.
        Vector3 thisPos = TotalStage[TotalnowStage].transform.position;

        Character.gameObject.SetActive(true);
        // After a new clear the character sits higher above the button than on a plain return.
        if (GameManager.Instance.newstageclear)
        {
            thisPos += new Vector3(0.02f, 0.23f, 0);
        }
        else
        {
            thisPos += new Vector3(0.02f, 0.15f, 0);
        }
        Character.transform.position = thisPos;
        worldmap.transform.position = Vector3.zero;

        float CharacterPosy = Character.transform.position.y + 0.2f;
        float CharacterLocalPosy = Character.transform.localPosition.y;

        // The first four stages of the first part keep the camera at a fixed height instead of
        // following the character.
        if (CurrentPart == 0 && CurrentStage < 4)
        {
            GameManager.Instance.WorldCamera.transform.position = new Vector3(0, -0.2f, 0);
        }
        else
        {
            GameManager.Instance.WorldCamera.transform.position = new Vector3(0, CharacterPosy, 0);
        }

        StartCoroutine(PartSetting(false));
    }

    /// <summary>
    /// Does the same snapping as returnmypostion, but only when no stage or carport click is in
    /// progress, and it moves the camera only when the next stage is queued or the player is on the
    /// last stage played.
    /// </summary>
    public void MyPostionSetting()
    {
        if (!stageclickchk && !carportclick)
        {
            Vector3 thisPos = TotalStage[TotalnowStage].transform.position;
            Character.gameObject.SetActive(true);

            if (GameManager.Instance.newstageclear)
            {
                thisPos += new Vector3(0.005f, 0.23f, 0);
            }
            else
            {
                thisPos += new Vector3(0.005f, 0.15f, 0);
            }
            Character.transform.position = thisPos;

            worldmap.transform.position = Vector3.zero;

            float CharacterPosy = Character.transform.position.y + 0.2f;
            float CharacterLocalPosy = Character.transform.localPosition.y;

            if (CurrentPart == 0 && CurrentStage < 4)
            {
                GameManager.Instance.WorldCamera.transform.position = new Vector3(0, -0.2f, 0);
            }
            else
            {
                if (nextplaychk || nowplaystage == TotalnowStage)
                {
                    GameManager.Instance.WorldCamera.transform.position = new Vector3(0, CharacterPosy, 0);
                }
            }
        }
        // Always clears the carport click and hides the arrival effect, even when the position was
        // left unchanged.
        carportclick = false;
        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();
    }

    /// <summary>
    /// Every 0.2 s passes the camera's local height to partdisplay.
    /// </summary>
    private IEnumerator WorldMapPostionchk()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            partdisplay(GameManager.Instance.WorldCamera.transform.localPosition.y);
        }
    }

    /// <summary>
    /// Chooses active parts from a height: the part whose band [y of i, y of i+1] contains pos,
    /// plus neighbours within 1000 units. With parts at 0, 2000 and 4000 and pos 1500, part 0 is
    /// active and 2500 &gt;= 2000 also enables part 1.
    /// </summary>
    public void partdisplay(float pos)
    {
        // On the final part only that part is enabled, and the others keep their current state.
        if (CurrentPart == part.Length - 1)
        {
            part[CurrentPart].SetActive(true);
            return;
        }

        for (int i = 0; i < part.Length; i++)
        {
            if (i + 1 < part.Length)
            {
                if (pos >= part[i].transform.localPosition.y)
                {
                    if (pos <= part[i + 1].transform.localPosition.y)
                    {
                        if (!part[i].activeSelf)
                        {
                            part[i].SetActive(true);
                        }
                        continue;
                    }
                }
            }
            // Any part whose band does not contain pos ends here, and so does the last part, which
            // has no upper bound to test.
            part[i].SetActive(false);
        }

        // Below the first part no band matches, so part 0 is forced on.
        if (pos < 0)
        {
            part[0].SetActive(true);
        }


        for (int i = 0; i < part.Length; i++)
        {
            if (part[i].activeSelf)
            {
                if (i + 1 < part.Length)
                {
                    // Enables the next part once it starts within 1000 units above pos.
                    if (pos + 1000 >= part[i + 1].transform.localPosition.y)
                    {
                        if (!part[i + 1].activeSelf)
                        {
                            part[i + 1].SetActive(true);
                        }
                    }
                }

                if (i > 0)
                {
                    // Enables the previous part while pos is less than 1000 units above the
                    // current part's start.
                    if (pos - 1000 > part[i - 1].transform.localPosition.y)
                    {
                        if (pos - 1000 <= part[i].transform.localPosition.y)
                        {
                            if (!part[i - 1].activeSelf)
                            {
                                part[i - 1].SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }

    public void CloudSetting()
    {

    }

    private void MyDirSetting()
    {
    }

    /// <summary>
    /// Returns false and pushes popup 11 when the next stage is a star gate that needs more stars
    /// than the player has; otherwise it returns true.
    /// </summary>
    public bool GateWayChk()
    {
        bool value = true;

        int nextstage = TotalnowStage + 1;

        // nextstage must be below MaxStage, so the stage past the last button is never treated as
        // a gate.
        if (nextstage < MaxStage && GateWayStage.Find(r => r.StageNumber == nextstage) != null)
        {
            NeedStar = GateWayStage.Find(r => r.StageNumber == nextstage).NeedStar;

            if (NeedStar > GameManager.Instance.m_GameData.MyStar)
            {
                Popup_Manager.INSTANCE.popup_index = 11;
                Popup_Manager.INSTANCE.Popup_Push();
                value = false;
            }
        }

        return value;
    }

    public void StageSartSetting(int cnt)
    {
        // nowplaystage is the running number of the stage just played, used directly as the button
        // index.
        TotalStage[nowplaystage].aquiredStarSetting(cnt);
    }

    /// <summary>
    /// Opens the gold box on the current stage if there is one. Otherwise it moves straight on,
    /// unless the rating or ad popup is showing.
    /// It runs once the new stars are shown: only then may the character move, once (charactermovechk);
    /// a box already opened stays open, and a clear the gate holds ends here.
    /// </summary>
    public void GoldBoxAchive()
    {
        charactermovechk = true;
        // After a plain replay, with no next stage queued, the new-clear flag is dropped here so
        // later position snaps use the normal offset.
        if (!nextplaychk)
            GameManager.Instance.newstageclear = false;
        foreach (var item in GoldBoxStage)
        {
            // A box counts only on the current stage and only while its object is still shown, so
            // a hidden box is not opened twice.
            if (item.StageNumber == TotalnowStage && item.cgoldbox.gameObject.activeSelf)
            {
                Gold = item.gold;
                goldboxchk = true;
                item.cgoldbox.openAniSetting();
            }
        }
        // Nothing in this method clears goldboxchk, so once a box has opened, the direct move
        // waits for code outside it.
        if (!goldboxchk && nextplaychk && !GameManager.Instance.m_ratepopchk
        && !Popup_Manager.INSTANCE.addfree_popupchk)
        {
            NextStageMove();
        }
    }


    public void NextStageMove()
    {
        // The move runs once per GoldBoxAchive, which sets charactermovechk; clearing it here
        // blocks a second concurrent move.
        if (laststagechk || !charactermovechk) return;
        charactermovechk = false;

        CharactermoveStart();
    }

    public void CharactermoveStart()
    {
        StartCoroutine(moveCharacter());
    }

    /// <summary>
    /// Animates the character from the current stage point to the next on this part's path, then
    /// advances the counters, saves them and starts the next level unless an exit was requested.
    /// </summary>
    private IEnumerator moveCharacter()
    {
        if (!motionPath[CurrentPart].IsRebuild)
        {
            motionPath[CurrentPart].Rebuild();
        }

        // Touch is disabled for the whole animation and restored only at the end of this
        // coroutine.
        GameManager.Instance.m_isTouch = false;
        float stepSize = 1 / (float)(StageCount[CurrentPart] - 1);
        float dur = 1f;
        float time = 0;
        float tVal = 0;
        // Stage positions are converted to normalized path lengths so movement follows the curve
        // between the two points.
        float currentlength = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage]);
        float nextlength = motionPath[CurrentPart].GetNormalizedUV(motionPath[CurrentPart].stageindex[CurrentStage + 1]);
        float tDelta = nextlength - currentlength;
        Vector3 pos1 = motionPath[CurrentPart].PointOnNormalizedPath(currentlength);
        Character.transform.position = pos1;
        yield return new WaitForSeconds(0.2f);

        // 뒤에 0.02f 더해지는건 스테이지 20개기준 캐릭터가 이동하는 프레임이 50이다
        // 따라서 이것이 실제 1초가 되려면 20개의 스테이지의 코드상 1초는 0.7초 에이됨으로 강제로 0.02초 더해줌
        while (time < dur)
        {
            // The extra 0.02 per frame makes the trip shorter than one real second; at 60 fps each
            // frame adds about 0.037, so about 28 frames.
            time += Time.deltaTime + 0.02f;

            // Linear interpolation from the current stage's length toward the next by the fraction
            // time / dur.
            tVal = (currentlength + tDelta * (time / dur));
            Vector3 pos = motionPath[CurrentPart].PointOnNormalizedPath(tVal);

            Character.transform.position = pos;

            yield return null;
        }

        CurrentStage++;
        TotalnowStage++;
        string spritestr = string.Empty;

        switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage+1).ToString()])
        {
            case MissionType.OrderN:
            case MissionType.OrderS:
                spritestr = "button0";
                break;

            case MissionType.Wafer:
                spritestr = "button1";
                break;

            case MissionType.Food:
                spritestr = "button2";
                break;

            case MissionType.Bear:
                spritestr = "button3";
                break;

            case MissionType.IceCream:
                spritestr = "button4";
                break;

            case MissionType.Jam:
                spritestr = "button5";
                break;

            case MissionType.Stele:
                spritestr = "button6";
                break;
        }
        // The newly reached stage gets its mission button sprite, replacing its locked look.
        TotalStage[TotalnowStage].BGSetting(spritestr, false);

        arrivedeffect.transform.localPosition = Character.transform.localPosition + new Vector3(0, -10, 0);


        Singleton<SoundManager>.Instance.PlayEffect("5m", false, 1f);
        arrivedeffect.gameObject.SetActive(true);
        arrivedeffect.Play();

        // Holds the arrival effect and sound for 0.7 s before the character settles above the
        // button.
        yield return new WaitForSeconds(0.7f);

        arrivedeffect.gameObject.SetActive(false);
        arrivedeffect.Stop();
        Character.transform.position += new Vector3(0.02f, 0.15f, 0);

        // Reaching the last stage point of a part moves play into the next part with CurrentStage
        // 0.
        if (CurrentStage >= StageCount[CurrentPart] - 1)
        {
            CurrentStageSetting();
        }
        GameManager.Instance.newstageclear = false;
        nextplaychk = false;

        SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
        SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);

        // playExitchk suppresses the automatic start of the next level; both exit flags are
        // cleared afterward either way.
        if (!playExitchk)
        {
            NextStagePlay();
        }
        GameManager.Instance.playquitchk = false;
        playExitchk = false;
        GameManager.Instance.m_isTouch = true;
    }

    /// <summary>
    /// Records which part and stage are being played, then starts the level using its 1-based id.
    /// </summary>
    public void NextStagePlay()
    {
        nextplaychk = true;
        GameManager.Instance.playquitchk = false;
        Instance.nowPart = Instance.CurrentPart;
        Instance.nowplaystage = Instance.TotalnowStage;
        GameManager.Instance.SetGameState(GAMESTATE.ThreeMatch);
        GameManager.Instance.GameStart(Instance.TotalnowStage + 1, 0);
    }

    /// <summary>
    /// Must run after TotalnowStage has been advanced, since the character is placed on the button
    /// at that number.
    /// </summary>
    public void CurrentStageSetting() //마지막 스테이지에서 다음 파트로 움직이는 스크립트
    {
        CurrentPart++;
        CurrentStage = 0;

        // The stage number is clamped so the last part does not index past the spawned buttons.
        int stagenumber = getExistStageItemIndex(TotalnowStage);
        Vector3 thisPos = TotalStage[stagenumber].transform.position;
        Character.transform.position = thisPos;
        MyDirSetting();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Advances without the travel animation: it sets the reward stars, collects the current
    /// stage's box straight into gold, moves the counters and starts the next level.
    /// </summary>
    public void DirNextStage()
    {
        TotalStage[nowplaystage].DirachiveStarSetting(rewardstar);


        foreach (var item in GoldBoxStage)
        {
            // The box gold is added to MyGold and saved at once, and hiding the box keeps
            // GoldBoxAchive from opening it again.
            if (item.StageNumber == TotalnowStage)
            {
                Gold = item.gold;
                GameManager.Instance.m_GameData.MyGold += Gold;
                item.cgoldbox.gameObject.SetActive(false);
                SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
            }
        }
        CurrentStage++;
        TotalnowStage++;
        string spritestr = string.Empty;

        switch (GameManager.Instance.m_WorldData.m_DicMissionType[(TotalnowStage+1).ToString()])
        {
            case MissionType.OrderN:
            case MissionType.OrderS:
                spritestr = "button0";
                break;

            case MissionType.Wafer:
                spritestr = "button1";
                break;

            case MissionType.Food:
                spritestr = "button2";
                break;

            case MissionType.Bear:
                spritestr = "button3";
                break;

            case MissionType.IceCream:
                spritestr = "button4";
                break;

            case MissionType.Jam:
                spritestr = "button5";
                break;

            case MissionType.Stele:
                spritestr = "button6";
                break;
        }

        int stagenumber = getExistStageItemIndex(TotalnowStage);
        TotalStage[stagenumber].BGSetting(spritestr, false);
        // Same end-of-part rule as moveCharacter: the last stage point rolls over into the next
        // part.
        if (CurrentStage >= StageCount[CurrentPart]-1)
        {
            CurrentStageSetting();
        }

        SecurityPlayerPrefs.SetInt("CurrenPart", CurrentPart);
        SecurityPlayerPrefs.SetInt("CurrentStage", CurrentStage);

        nextplaychk = true;
        GameManager.Instance.playquitchk = false;
        Instance.nowPart = Instance.CurrentPart;
        Instance.nowplaystage = Instance.TotalnowStage;

        // The match field is hidden before GameStart so the next level starts from a cleared
        // board.
        MatchManager.Instance.GameField.SetActive(false);

        GameManager.Instance.GameStart(Instance.TotalnowStage + 1, 0);

    }

    /// <summary>
    /// Clamps a running stage number to the last valid button index, so 45 with MaxStage 40 becomes
    /// 39.
    /// </summary>
    private int getExistStageItemIndex(int stageIndex)
    {
        int retStageIndex = stageIndex;
        if (retStageIndex >= MaxStage - 1)
        {
            retStageIndex = MaxStage - 1;
        }

        return retStageIndex;
    }

    /// <summary>
    /// True only for a stage number exactly equal to MaxStage, one past the last button index.
    /// </summary>
    public bool isMaxStage(int stageIndex)
    {
        return stageIndex == MaxStage;
    }
}
