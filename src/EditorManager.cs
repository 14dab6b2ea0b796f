using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage editor: the 81 cells, the palette comp they paint with, and the Stage they write
/// (CSD). A stage is loaded into the cells with saving off, since the cells would only write back
/// what they read.
/// </summary>
public class EditorManager : MonoBehaviour
{
    public static EditorManager Instance;

    public Stage CSD = null;
    public BaseComp SelectComp = null;
    public bool isControl = false;
    public List<EBoard> m_ListEBoard = new List<EBoard>();
    public List<BaseComp> m_ListComp = new List<BaseComp>();
    public Text m_InfoText = null;
    public int m_StageIndex = 1;

    void Awake()
    {
        Instance = this;
        CompManager.m_ListComp = m_ListComp;
        CSD = new Stage();
    }

    void Start()
    {
        for (int i = 0; i < m_ListEBoard.Count; i++)
        {
            m_ListEBoard[i].Init(i % Stage.Width, i / Stage.Width);
        }
        LoadStage(CSD);
    }

    void Update()
    {
        isControl = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
    }

    public EBoard GetEBoard(int index)
    {
        if (index < 0 || index >= m_ListEBoard.Count) return null;
        return m_ListEBoard[index];
    }

    void ResetCell(EBoard eb)
    {
        eb.Reset();
        eb.Etc_Img.enabled = false;
        eb.Drop_EBoard.DeleteDropImage();
        eb.m_ConveyerBeltInfo = new ConveyerBeltInfo();
    }

    public void LoadStage(Stage stage)
    {
        CSD = stage;

        for (int i = 0; i < m_ListEBoard.Count; i++)
        {
            ResetCell(m_ListEBoard[i]);
            // Conveyor cells find their partner's info while they are drawn, so every cell's info
            // is in place before any panel is set.
            foreach (PanelData data in stage.panels[i].listinfo)
            {
                if (data.paneltype == PanelType.ConveyerBelt)
                {
                    m_ListEBoard[i].m_ConveyerBeltInfo = JsonReader.Deserialize<ConveyerBeltInfo>(data.addData);
                }
            }
        }

        for (int i = 0; i < m_ListEBoard.Count; i++)
        {
            EBoard eb = m_ListEBoard[i];
            eb.IninDropDir(stage.DropDirs[i]);

            foreach (PanelData data in stage.panels[i].listinfo)
            {
                if (data.paneltype == PanelType.Stele)
                {
                    eb.PanelB_Value = data.value;
                }
                else if (data.paneltype == PanelType.Warp_In || data.paneltype == PanelType.Warp_Out)
                {
                    eb.PanelT_Value = data.value;
                }
                eb.SetPanel(CompManager.GetPanelComp(data.paneltype, data.defence), false);
            }

            // A full floor brings a random item with it; the stage's own item replaces it.
            eb.Item_Comp = null;
            eb.Item_Img.enabled = false;
            if (stage.items[i] != ItemType.None)
            {
                eb.SetItem(CompManager.GetItemComp(stage.items[i], stage.colors[i]), false);
            }

            if (stage.focus.Contains(i))
            {
                eb.SetEtc(CompManager.GetEtcComp(EtcType.Focus));
            }
        }
        TextInfoUpdate();
    }

    public void LoadStage(int stageIndex)
    {
        Stage stage = DataManager.LoadStage(stageIndex, 0);
        if (stage == null) return;
        m_StageIndex = stageIndex;
        LoadStage(stage);
    }

    public void SaveStage(int stageIndex)
    {
        m_StageIndex = stageIndex;
        DataManager.SaveStage(stageIndex, CSD);
    }

    /// <summary>
    /// Plays a copy of the stage on the scene's match board, so play leaves the edited data alone.
    /// </summary>
    public void PlayStage()
    {
        Stage copy = DataManager.UnContractionStage(DataManager.Serialize(CSD));
        MatchManager.Instance.m_StageIndex = m_StageIndex;
        MatchManager.Instance.StartGame(copy);
    }

    public void TextInfoUpdate()
    {
        if (m_InfoText == null || CSD == null) return;

        int cells = 0;
        int items = 0;
        int drops = 0;
        SortedDictionary<string, int> panels = new SortedDictionary<string, int>();
        for (int i = 0; i < CSD.panels.Length; i++)
        {
            foreach (PanelData data in CSD.panels[i].listinfo)
            {
                if (data.paneltype == PanelType.Default_Full)
                {
                    cells++;
                }
                else if (data.paneltype != PanelType.Default_Empty)
                {
                    string key = data.paneltype.ToString();
                    panels[key] = panels.ContainsKey(key) ? panels[key] + 1 : 1;
                }
            }
            if (CSD.items[i] != ItemType.None) items++;
            if (CSD.DropDirs[i] != null) drops += CSD.DropDirs[i].Length;
        }

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("Cells {0} Items {1} Drops {2} Focus {3} Moves {4}", cells, items, drops, CSD.focus.Count, CSD.limit_Move);
        foreach (var pair in panels)
        {
            sb.AppendFormat(" {0} {1}", pair.Key, pair.Value);
        }
        m_InfoText.text = sb.ToString();
    }
}
