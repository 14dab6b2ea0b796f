/*
 * Draws a 9 by 9 preview of a stage's board by turning each cell's item and panel entries into
 * sprite names from two serialized lookup lists. The grid of prefab cells is built once under
 * Root, by Awake or by whichever Init runs first. It is kept both as a flat row-major list and as
 * a jagged [row][column] array over the same cells. Each Init variant obtains a Stage, clears
 * every cell, draws items first and panels second, then shifts Root so the occupied area is
 * centred. GetSpriteName exposes the same type-to-sprite lookup to callers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
public class StagePreview : MonoBehaviour
{
    public UIAtlas Atlas;
    #region MakerGame 프리팹
    /// <summary>
    /// Cloned 81 times by FirstSettings, so it must carry a StagePreviewItem component.
    /// </summary>
    public GameObject ItemPrefab;
    public GameObject Root;
    /// <summary>
    /// Searched by item type, and the first entry whose type matches is used.
    /// </summary>
    [SerializeField]
    private List<ItemSprite> m_ItemSprits = new List<ItemSprite>();
    /// <summary>
    /// Searched by panel type, and each entry's Index also picks which Panels layer of a cell it
    /// draws into.
    /// </summary>
    [SerializeField]
    private List<PanelSprite> m_PanelSprits = new List<PanelSprite>();
    /// <summary>
    /// Holds the same 81 cells as m_ItemsList in row-major order, so stage cell n is row n / 9,
    /// column n % 9; a non-empty list means the grid is built.
    /// </summary>
    private List<StagePreviewItem> m_Items = new List<StagePreviewItem>();
    private StagePreviewItem[][] m_ItemsList = new StagePreviewItem[9][];
    /// <summary>
    /// Filled by FirstSettings with atlas sprite names grouped under a key stripped of digits,
    /// hyphens and underscores.
    /// </summary>
    private Dictionary<string, List<string>> m_SpritNames = new Dictionary<string, List<string>>();
    /// <summary>
    /// Stage number handed to DataManager.LoadStage by the parameterless Init.
    /// </summary>
    public int StageIndex = 1;

    private void Awake()
    {
        // Init runs the same guard, so whichever runs first builds the grid and the other skips
        // it.
        if (m_Items.Count <= 0)
        {
            FirstSettings();
        }
    }
    /// <summary>
    /// 최초 한번 스프라이트 세팅
    /// </summary>
    public void FirstSettings()
    {
        for (int i = 0; i < Atlas.spriteList.Count; i++)
        {
            // A sprite named "tile_12-3" becomes "tile_" here and "tile" after the next line, so
            // its numbered variants share one key.
            var splitName = Regex.Replace(Atlas.spriteList[i].name, @"[\d-]", string.Empty);
            splitName = splitName.Replace("_", string.Empty);
            if (!m_SpritNames.ContainsKey(splitName))
            {
                m_SpritNames.Add(splitName, new List<string>());
            }
            m_SpritNames[splitName].Add(Atlas.spriteList[i].name);
        }

        // Cell (i, j) ends at x = 72j, y = -72i, so the grid grows right and down from Root's
        // origin.
        for (int i = 0; i < 9; i++)
        {
            m_ItemsList[i] = new StagePreviewItem[9];
            for (int j = 0; j < 9; j++)
            {
                GameObject newItem = Instantiate(ItemPrefab);
                // The parent is set first so the scale and position that follow are relative to
                // Root.
                newItem.transform.parent = Root.transform;
                newItem.transform.localScale = Vector3.one;
                newItem.transform.localPosition = Vector3.zero;
                // 72*9 = 648 중앙 정렬을 위해
                newItem.transform.localPosition += new Vector3(72f * j, -72f * i);
                newItem.SetActive(true);
                // 아이템 판 세팅
                m_Items.Add(newItem.GetComponent<StagePreviewItem>());
                m_ItemsList[i][j] = newItem.GetComponent<StagePreviewItem>();
            }
        }
    }
    public void Init()
    {
        Stage stage = DataManager.LoadStage(StageIndex, 0);
        Init(stage);
    }
    public void InitStageKey(string stageKey)
    {
        Stage stage = DataManager.LoadStage(stageKey);
        Init(stage);
    }

    /// <summary>
    /// Turns the string into a Stage with DataManager.UnContractionStage before drawing.
    /// </summary>
    public void Init(string stageData)
    {
        if (m_Items.Count <= 0)
        {
            FirstSettings();
        }
        Stage stage = DataManager.UnContractionStage(stageData);
        // Clearing first keeps sprites from the previous stage out of cells this stage leaves
        // untouched.
        AllItemDisable();
        DisplayStagePreview(stage);
    }

    public void Init(Stage stage)
    {
        if (m_Items.Count <= 0)
        {
            FirstSettings();
        }
        // Cells are cleared even for a null stage, which leaves a blank grid.
        AllItemDisable();
        DisplayStagePreview(stage);
    }
    /// <summary>
    /// 아이템과 판정이있는것들을 화면에 표시한다
    /// </summary>
    /// <param name="stage"></param>
    private void DisplayStagePreview(Stage stage)
    {
        if (stage == null) return;
        // stage.items and stage.colors run in parallel and share m_Items' row-major indexing, so
        // items may hold at most 81 entries.
        for (int i = 0; i < stage.items.Length; i++)
        {
            if (stage.items[i] == ItemType.None)
            {
                DisplayItem(null, i);
            }
            else
            {
                ItemData newItem = new ItemData();
                newItem.items = stage.items[i];
                newItem.colors = stage.colors[i];
                DisplayItem(newItem, i);
            }
        }

        // Panels are drawn after items, so an empty panel type also wipes the item just drawn;
        // entries run in list order, and later ones can fill layers again.
        for (int i = 0; i < stage.panels.Length; i++)
        {
            for (int j = 0; j < stage.panels[i].listinfo.Count; j++)
            {
                switch (stage.panels[i].listinfo[j].paneltype)
                {
                    case PanelType.Default_Full:
                        // RootCenter reads this DefaultPanel layer to decide whether a cell is
                        // occupied.
                        DisplayDefaultPanel(i);
                        break;
                    case PanelType.Default_Empty:
                    case PanelType.Creator_Empty:
                        m_Items[i].AllDisable();
                        break;
                    default:
                        DisplayPanel(stage.panels[i].listinfo[j], i);
                        break;
                }
            }
            // A cell with no panel entries gets all six panel layers cleared.
            if (stage.panels[i].listinfo.Count == 0)
            {
                DisplayPanel(null, i);
            }
        }
        RootCenter();
    }
    private void RootCenter()
    {
        var left = 0;
        var right = 0;
        bool turnLeft = false;
        bool turnRight = false;
        // The forward pass adds leading empty columns to left and leading empty rows to right, and
        // the backward pass subtracts trailing ones; a line counts as empty when every
        // DefaultPanel in it has no sprite.
        for (int i = 0; i < m_ItemsList.Length; i++)
        {
            bool isLeft = true;
            bool isRight = true;
            for (int j = 0; j < m_ItemsList[i].Length; j++)
            {
                // isLeft tests column i, and isRight tests row i; the [j][i] indexing relies on
                // the grid being square.
                isLeft &= String.IsNullOrEmpty(m_ItemsList[j][i].DefaultPanel.spriteName);
                isRight &= String.IsNullOrEmpty(m_ItemsList[i][j].DefaultPanel.spriteName);
            }
            // Once a line is occupied, the turn flag stops the count, so only the unbroken run
            // from the edge is counted.
            if (isRight && !turnRight)
            {
                right++;
            }
            else
            {
                turnRight = true;
            }
            if (isLeft && !turnLeft)
            {
                left++;
            }
            else
            {
                turnLeft = true;
            }
        }

        turnLeft = false;
        turnRight = false;

        for (int i = m_ItemsList.Length - 1; i >= 0; i--)
        {
            bool isLeft = true;
            bool isRight = true;
            for (int j = m_ItemsList[i].Length - 1; j >= 0; j--)
            {
                isLeft &= String.IsNullOrEmpty(m_ItemsList[j][i].DefaultPanel.spriteName);
                isRight &= String.IsNullOrEmpty(m_ItemsList[i][j].DefaultPanel.spriteName);
            }
            if (isRight && !turnRight)
            {
                right--;
            }
            else
            {
                turnRight = true;
            }
            if (isLeft && !turnLeft)
            {
                left--;
            }
            else
            {
                turnLeft = true;
            }
        }

        // The reset keeps offsets from building up over repeated previews.
        Root.transform.localPosition = Vector3.zero;
        // With columns 0 and 1 empty and none empty on the right, left = 2 and x = -72, which
        // moves the centre of columns 2 to 8 onto column 4; a fully empty grid gives 9 - 9 = 0.
        Root.transform.localPosition += new Vector3(-left * 36, right * 36);
    }

    /// <summary>
    /// 아이템을 표시한다.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    private void DisplayItem(ItemData data, int index)
    {
        if (data != null)
        {
            // This needs an entry for data.items with at least one sprite.
            var sprit = m_ItemSprits.Find(temp => temp.Itemtype == data.items);
            // A colour picks the sprite at its enum value minus one, so value 3 shows Sprites[2];
            // NONE or a value past the list falls back to Sprites[0].
            if (data.colors != ColorType.NONE && sprit.Sprites.Count > (int)data.colors - 1)
            {
                m_Items[index].DisplayItem(sprit.Sprites[(int)data.colors - 1].name);
            }
            else
            {
                m_Items[index].DisplayItem(sprit.Sprites[0].name);
            }
        }
        else
        {
            m_Items[index].DisplayItem(string.Empty);
        }
    }
    /// <summary>
    /// 판정정보를 표시한다.<see cref="PanelData"/>
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    private void DisplayPanel(PanelData data, int index)
    {
        if (data != null)
        {
            // When no entry matches the panel type, the cell's panel layers stay as they were.
            var sprit = m_PanelSprits.Find(temp => temp.PanelType == data.paneltype);
            if (sprit != null)
            {
                // The rotation is reset so a conveyor's rotation does not linger on a layer later
                // reused by another panel type.
                m_Items[index].Panels[sprit.Index].transform.eulerAngles = Vector3.zero;
                if (data.paneltype == PanelType.ConveyerBelt)
                {
                    var temp = JsonFx.Json.JsonReader.Deserialize<ConveyerBeltInfo>(data.addData);
                    m_Items[index].Panels[sprit.Index].transform.eulerAngles = temp.GetRotation();
                    // In and out direction values that differ by exactly 2, such as 1 and 3, show
                    // sprite 0, otherwise sprite 1.
                    var cnt = Mathf.Abs(((int)temp.Dir_In) - ((int)temp.Dir_Out));
                    if (cnt == 2)
                    {
                        m_Items[index].DisplayPanel(sprit.Sprites[0].name, sprit.Index);
                    }
                    else
                    {
                        m_Items[index].DisplayPanel(sprit.Sprites[1].name, sprit.Index);
                    }
                }
                else if (data.defence > 0 && sprit.Sprites.Count > data.defence - 1)
                {
                    // A defence of 2 shows Sprites[1]; zero or a value past the list falls back to
                    // Sprites[0].
                    m_Items[index].DisplayPanel(sprit.Sprites[data.defence - 1].name, sprit.Index);
                }
                else
                {
                    m_Items[index].DisplayPanel(sprit.Sprites[0].name, sprit.Index);
                }
            }
        }
        else
        {
            // Every cell's Panels list needs at least six entries.
            for (int i = 0; i < 6; i++)
            {
                m_Items[index].DisplayPanel(string.Empty, i);
            }
        }
    }

    /// <summary>
    /// 아무것도 표시 하지 않는 판
    /// </summary>
    /// <param name="index"></param>
    private void DisplayDefaultPanel(int index)
    {
        // A row has nine cells, so index % 2 equals (row + column) % 2, and Sprites[0] and
        // Sprites[1] form a checkerboard.
        var sprit = m_PanelSprits.Find(temp => temp.PanelType == PanelType.Default_Full);
        m_Items[index].DisplayDefaultPanel(sprit.Sprites[index % 2].name);
    }
    private void AllItemDisable()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].AllDisable();
        }
    }

    /// <summary>
    /// type is compared with the enum's integer value, and isItem chooses the item list over the
    /// panel list.
    /// </summary>
    public string GetSpriteName(int type,bool isItem)
    {
        string returnValue = string.Empty;
        if (isItem)
        {
            var sprit = m_ItemSprits.Find(temp => (int)temp.Itemtype == type);
            if (sprit != null)
            {
                returnValue = sprit.Sprites[0].name;
            }
        }
        else
        {
            var sprit = m_PanelSprits.Find(temp => (int)temp.PanelType == type);
            if (sprit != null)
            {
                returnValue = sprit.Sprites[0].name;
            }
        }
        // Stays empty when no entry matches.
        return returnValue;
    }
    #endregion
}
