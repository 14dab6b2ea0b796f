/*
 * A single cell of a 9-column level editor grid. It holds up to six panel layers (D, B, F, Un, Up,
 * T), an item, drop directions and a focus mark, shows each as a UI image, and copies every change
 * into the shared stage data through SaveCopyData. Pointer events paint with the left button and
 * erase with the right, using whatever EditorManager has selected; holding the button while moving
 * repeats that action on each board entered. A left drag also collects boards in a static list
 * that is wired into a conveyor belt chain on release. While the pointer hovers, the scroll wheel
 * edits a warp number or turns a conveyor's open end, and Reset must run before any edit so the
 * stage reference used for saving is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EBoard : MonoBehaviour
{

    /// <summary>
    /// UI images, one per layer plus the item. Setting a layer's component usually enables its
    /// image and clearing it disables it; the exception is Default_Empty, which stays set on the D
    /// layer with its image hidden.
    /// </summary>
    public Image PanelD_Img = null;
    public Image PanelB_Img = null;
    public Image PanelF_Img = null;
    public Image PanelUn_Img = null;
    public Image Item_Img = null;
    public Image PanelUp_Img = null;
    public Image PanelT_Img = null;
    /// <summary>
    /// Second image on the Un layer. Only ConveyerBeltUpdate enables it, as the ConveyerBelt3
    /// marker on a belt's Start or End cell.
    /// </summary>
    public Image PanelUn_Img_Sub = null;
    /// <summary>
    /// Number labels: PanelB_Text shows PanelB_Value (the stele anchor index) and PanelT_Text shows
    /// PanelT_Value (the warp number).
    /// </summary>
    public Text PanelB_Text = null;
    public Text PanelT_Text = null;

    /// <summary>
    /// Base-layer sprites chosen by INDEX parity. With an odd width of 9, neighbours in both the
    /// row and the column differ in parity, which gives a checkerboard: INDEX 0 uses Spr1, while 1
    /// and 9 use Spr2.
    /// </summary>
    public Sprite PanelD_Spr1 = null;
    public Sprite PanelD_Spr2 = null;

    /// <summary>
    /// Shows the Focus mark placed by SetEtc.
    /// </summary>
    public Image Etc_Img = null;

    /// <summary>
    /// Holds this cell's drop direction images; SaveCopyData copies its DropComps into the stage.
    /// </summary>
    public DropEBoard Drop_EBoard = null;

    /// <summary>
    /// Current component on each layer, where null means the layer is empty. SaveCopyData writes
    /// them in the order D, B, F, Un, Up, T.
    /// </summary>
    [HideInInspector]
    public PanelComp PanelD_Comp = null;
    [HideInInspector]
    public PanelComp PanelB_Comp = null;
    [HideInInspector]
    public PanelComp PanelF_Comp = null;
    [HideInInspector]
    public PanelComp PanelUn_Comp = null;
    [HideInInspector]
    public ItemComp Item_Comp = null;
    [HideInInspector]
    public PanelComp PanelUp_Comp = null;
    [HideInInspector]
    public PanelComp PanelT_Comp = null;

    /// <summary>
    /// PanelB_Value holds the INDEX of the cell a stele was placed from, and PanelT_Value is the
    /// warp number edited with the scroll wheel. Only these two layers save a value.
    /// </summary>
    public int PanelB_Value = 0;
    public int PanelT_Value = 0;

    /// <summary>
    /// Chain role (Start, Mid or End), in and out directions, and WaropIndex, the INDEX of the
    /// chain's first board, which ties a Start to its End. It is serialized into addData when the
    /// cell is saved.
    /// </summary>
    public ConveyerBeltInfo m_ConveyerBeltInfo = new ConveyerBeltInfo();

    /// <summary>
    /// ConveyerBelt1 is used when the in and out direction values differ by 2, and ConveyerBelt2
    /// otherwise. ConveyerBelt3 is the open-end marker drawn on PanelUn_Img_Sub.
    /// </summary>
    public Sprite ConveyerBelt1 = null;
    public Sprite ConveyerBelt2 = null;
    public Sprite ConveyerBelt3 = null;

    /// <summary>
    /// Boards entered during the current left-button drag, in visiting order and without
    /// duplicates. The list is shared by all boards, read by ConveyerBeltSetting and emptied on
    /// pointer up.
    /// </summary>
    public static List<EBoard> List_EBoard = null;

    [HideInInspector]
    public int X = 0;
    [HideInInspector]
    public int Y = 0;
    [HideInInspector]
    public int INDEX = 0;

    [HideInInspector]
    public Item m_Item = null; 
    [HideInInspector]
    public EditorManager Edit_Mgr = null;
    [HideInInspector]
    public Stage CCS = null;

    // scroll wheel axis value
    float AxiScrollWheel;

    /// <summary>
    /// Shared drag state: isDown is true from pointer down until pointer up on any board, and
    /// isLeftDown says whether the stroke paints (left) or erases (right).
    /// </summary>
    static public bool isDown = false;
    static public bool isLeftDown = true;

    /// <summary>
    /// Set by pointer enter and exit; Update reads the scroll wheel only while it is true.
    /// </summary>
    public bool MouseOver = false;
    public void Awake()
    {
        Edit_Mgr = EditorManager.Instance;
    }

    public void Start()
    {

    }

    /// <summary>
    /// Scroll wheel edits for the hovered cell. With EditorManager's isControl set it changes the
    /// warp number; otherwise it turns the open end of a conveyor Start or End. Each wheel step
    /// saves at once.
    /// </summary>
    void Update()
    {
        if (MouseOver)
        {
            AxiScrollWheel = Input.GetAxisRaw("Mouse ScrollWheel");
            // Zero means the wheel did not move this frame, so nothing is edited or saved.
            if (AxiScrollWheel == 0) { return; }

            if(EditorManager.Instance.isControl)
            {
                if(PanelT_Comp != null)
                {
                    switch(PanelT_Comp.m_PanelType)
                    {
                        case PanelType.Warp_In:
                        case PanelType.Warp_Out:
                            // A down step lowers the number but not below 0, and an up step raises
                            // it with no upper limit. For example, 0 stays 0 on a down step and
                            // becomes 1 on an up step.
                            if(AxiScrollWheel < 0)
                            {
                                if(PanelT_Value > 0)
                                {
                                    PanelT_Value -= 1;
                                }
                            }
                            else if (AxiScrollWheel > 0)
                            {
                                PanelT_Value += 1;
                            }
                            PanelT_Text.text = PanelT_Value.ToString();
                            SaveCopyData();
                            break;
                    }
                }
            }
            else
            {
                if (PanelUn_Comp != null)
                {
                    switch (PanelUn_Comp.m_PanelType)
                    {
                        case PanelType.ConveyerBelt:

                            // Only a Start's in side or an End's out side turns, since Mid cells
                            // are fixed by their neighbours. ConveyerBeltUpdate then redraws, may
                            // close the loop if the turned end now faces the other end, and saves.
                            if (m_ConveyerBeltInfo.Type == ConveyerBeltType.Start)
                            {
                                if (AxiScrollWheel < 0)
                                {
                                    m_ConveyerBeltInfo.Dir_In = m_ConveyerBeltInfo.Dir_In.Next();
                                }
                                else if (AxiScrollWheel > 0)
                                {
                                    m_ConveyerBeltInfo.Dir_In = m_ConveyerBeltInfo.Dir_In.Before();
                                }

                                ConveyerBeltUpdate();
                            }
                            else if (m_ConveyerBeltInfo.Type == ConveyerBeltType.End)
                            {
                                if (AxiScrollWheel < 0)
                                {
                                    m_ConveyerBeltInfo.Dir_Out = m_ConveyerBeltInfo.Dir_Out.Next();
                                }
                                else if (AxiScrollWheel > 0)
                                {
                                    m_ConveyerBeltInfo.Dir_Out = m_ConveyerBeltInfo.Dir_Out.Before();
                                }

                                ConveyerBeltUpdate();
                            }
                            break;
                    }
                }
            }

        
        }
    }

    /// <summary>
    /// Example: x = 3, y = 2 gives INDEX 21.
    /// </summary>
    public void Init(int x, int y)
    {
        X = x;
        Y = y;

        INDEX = X + Y * 9;
    }

    /// <summary>
    /// Clears every layer, the item and both labels, and takes the stage data from
    /// EditorManager.CSD. It must run before any save, because SaveCopyData writes through CCS.
    /// </summary>
    public void Reset()
    {
        CCS = EditorManager.Instance.CSD;

        Item_Comp = null;
        Item_Img.enabled = false;
        PanelD_Comp = null;
        PanelD_Img.enabled = false;
        PanelB_Comp = null;
        PanelB_Img.enabled = false;
        PanelB_Text.enabled = false;
        PanelF_Comp = null;
        PanelF_Img.enabled = false;
        PanelUn_Comp = null;
        PanelUn_Img.enabled = false;
        PanelUn_Img_Sub.enabled = false;
        PanelUp_Comp = null;
        PanelUp_Img.enabled = false;
        PanelT_Comp = null;
        PanelT_Img.enabled = false;
        PanelT_Text.enabled = false;
        // Values are reset too, so a later stele or warp starts from 0.
        PanelB_Value = 0;
        PanelT_Value = 0;
    }

    /// <summary>
    /// True only when the cell has at least one layer and every layer whose type is in
    /// PanelManager's dictionary allows TogetherMission. On B through T, a type missing from the
    /// dictionary is counted but not checked. SetPanel uses this to decide whether a Jam,
    /// Wafer_floor or Stele_Hide floor may be placed.
    /// </summary>
    public bool CheckBoardMission()
    {
        int tmpCount = 0;

        if (PanelD_Comp != null)
        {
            tmpCount++;
            // The base layer is looked up without ContainsKey, so its type must be a key in the
            // dictionary.
            if (!PanelManager.Instance.Dic_PanelInfo[PanelD_Comp.m_PanelType].TogetherMission)
                return false;
        }

        if (PanelB_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelB_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelB_Comp.m_PanelType].TogetherMission)
                    return false;
            }
        }

        if (PanelF_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelF_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelF_Comp.m_PanelType].TogetherMission)
                    return false;
            }
        }

        if (PanelUn_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelUn_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelUn_Comp.m_PanelType].TogetherMission)
                    return false;
            }
        }

        if (PanelUp_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelUp_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelUp_Comp.m_PanelType].TogetherMission)
                    return false;
            }
        }

        if (PanelT_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelT_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelT_Comp.m_PanelType].TogetherMission)
                    return false;
            }
        }

        // A cell with no layers at all rejects the floor.
        if (tmpCount == 0) return false;

        return true;
    }

    /// <summary>
    /// Whether a single panel allows an item; null counts as allowing it. Unlike the overload
    /// below, this one does not check ContainsKey.
    /// </summary>
    public bool CheckPossbleItem(PanelComp _comp)
    {
        if (_comp != null)
        {
            if (!PanelManager.Instance.Dic_PanelInfo[_comp.m_PanelType].ItemExist)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Whether the cell as a whole may hold an item. The rules match CheckBoardMission but use
    /// ItemExist, so an empty cell, or any layer that forbids items, gives false and makes SetItem
    /// do nothing.
    /// </summary>
    public bool CheckPossbleItem()
    {
        int tmpCount = 0;

        if (PanelD_Comp != null)
        {
            tmpCount++;
            if (!PanelManager.Instance.Dic_PanelInfo[PanelD_Comp.m_PanelType].ItemExist)
                return false;
        }

        if (PanelB_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelB_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelB_Comp.m_PanelType].ItemExist)
                    return false;
            }
        }

        if (PanelF_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelF_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelF_Comp.m_PanelType].ItemExist)
                    return false;
            }
        }

        if (PanelUn_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelUn_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelUn_Comp.m_PanelType].ItemExist)
                    return false;
            }
        }

        if (PanelUp_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelUp_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelUp_Comp.m_PanelType].ItemExist)
                    return false;
            }
        }

        if (PanelT_Comp != null)
        {
            tmpCount++;
            if (PanelManager.Instance.Dic_PanelInfo.ContainsKey(PanelT_Comp.m_PanelType))
            {
                if (!PanelManager.Instance.Dic_PanelInfo[PanelT_Comp.m_PanelType].ItemExist)
                    return false;
            }
        }

        if (tmpCount == 0) return false;

        return true;
    }

    /// <summary>
    /// Whether a single panel allows a floor alongside it; null counts as allowing it. SetPanel
    /// drops the F layer when the incoming panel fails this.
    /// </summary>
    public bool CheckPossbleTogetherMission(PanelComp _comp)
    {
        if (_comp != null)
        {
            if (!PanelManager.Instance.Dic_PanelInfo[_comp.m_PanelType].TogetherMission)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Entry point for a left click with a panel selected. The branch is chosen from
    /// EditorManager's selection: multi-cell pieces are spread over neighbouring boards, and every
    /// other type goes straight to SetPanel.
    /// </summary>
    public void SetPanel_Click(PanelComp pcomp)
    {
        switch (((PanelComp)EditorManager.Instance.SelectComp).m_PanelType)
        {
            case PanelType.Stele:
                // pcomp.Defence selects the stele shape, and an empty list (off the grid or
                // overlapping another stele) places nothing. Every part gets this cell's INDEX in
                // PanelB_Value before SetPanel, so the label and saved value name the anchor. For
                // example, a 2×2 stele from 21 stores 21 in cells 21, 22, 30 and 31.
                var tmpEboardList = this.GetSteleBoads(pcomp.Defence);
                for (int i = 0; i < tmpEboardList.Count; i++)
                {
                    tmpEboardList[i].PanelB_Value = this.INDEX;
                    tmpEboardList[i].SetPanel(pcomp);
                }
                break;
            case PanelType.Cake_A:
                this.SetPanel(pcomp);

                // Multi-cell pieces fill a 2×2 block to the right and below the anchor cell.
                // GetEBoard is null-checked, and the right-hand parts are skipped on the last column,
                // so a piece near the edge places only the parts that fit.
                var tmp1 = this.X < 8 ? EditorManager.Instance.GetEBoard(this.INDEX + 1) : null;
                var tmp2 = EditorManager.Instance.GetEBoard(this.INDEX + 9);
                var tmp3 = this.X < 8 ? EditorManager.Instance.GetEBoard(this.INDEX + 10) : null;

                if (tmp1 != null)
                {
                    tmp1.SetPanel(CompManager.GetPanelComp(PanelType.Cake_B, pcomp.Defence));
                }
                if (tmp2 != null)
                {
                    tmp2.SetPanel(CompManager.GetPanelComp(PanelType.Cake_C, pcomp.Defence));
                }
                if (tmp3 != null)
                {
                    tmp3.SetPanel(CompManager.GetPanelComp(PanelType.Cake_D, pcomp.Defence));
                }
                break;
            case PanelType.JewelTree_A:
                this.SetPanel(pcomp);

                // Same 2×2 layout as the cake, with the JewelTree_B, C and D parts.
                tmp1 = this.X < 8 ? EditorManager.Instance.GetEBoard(this.INDEX + 1) : null;
                tmp2 = EditorManager.Instance.GetEBoard(this.INDEX + 9);
                tmp3 = this.X < 8 ? EditorManager.Instance.GetEBoard(this.INDEX + 10) : null;

                if (tmp1 != null)
                {
                    tmp1.SetPanel(CompManager.GetPanelComp(PanelType.JewelTree_B, pcomp.Defence));
                }
                if (tmp2 != null)
                {
                    tmp2.SetPanel(CompManager.GetPanelComp(PanelType.JewelTree_C, pcomp.Defence));
                }
                if (tmp3 != null)
                {
                    tmp3.SetPanel(CompManager.GetPanelComp(PanelType.JewelTree_D, pcomp.Defence));
                }
                break;
            default:
                // Uses the selection itself rather than pcomp; OnLeftSingleDown passes the same
                // object.
                this.SetPanel((PanelComp)EditorManager.Instance.SelectComp);
                break;
        }
    }

    /// <summary>
    /// Places pcomp on the layer its type belongs to and clears the layers that cannot coexist with
    /// it. With save false nothing is written to the stage, and the conveyor redraw does not save
    /// either.
    /// </summary>
    public void SetPanel(PanelComp pcomp, bool save = true)
    {
        // First drops any item the new panel forbids, and also the floor layer if the new panel
        // forbids TogetherMission.
        if (!CheckPossbleItem(pcomp))
        {
            this.Item_Comp = null;
            Item_Img.enabled = false;
        }

        if (!CheckPossbleTogetherMission(pcomp))
        {
            this.PanelF_Comp = null;
            this.PanelF_Img.enabled = false;
        }

        // Any panel other than the three base types needs a filled base underneath. A missing or
        // non-full base becomes Default_Full, tinted with the incoming panel's image colour.
        if (pcomp.m_PanelType != PanelType.Default_Full && pcomp.m_PanelType != PanelType.Default_Empty 
            && pcomp.m_PanelType != PanelType.Creator_Empty)
        {
            if (this.PanelD_Comp == null || this.PanelD_Comp.m_PanelType != PanelType.Default_Full)
            {
                this.PanelD_Comp = CompManager.GetPanelComp(PanelType.Default_Full);

                if (this.INDEX % 2 == 0)
                    PanelD_Img.sprite = PanelD_Spr1;
                else
                    PanelD_Img.sprite = PanelD_Spr2;

                PanelD_Img.color = pcomp.m_Image.color;
                PanelD_Img.enabled = true;
            }
        }
        switch (pcomp.m_PanelType)
        {
            case PanelType.Default_Full:
                this.PanelD_Comp = pcomp;
                if(this.INDEX % 2 == 0)
                    PanelD_Img.sprite = PanelD_Spr1;
                else
                    PanelD_Img.sprite = PanelD_Spr2;
                PanelD_Img.color = pcomp.m_Image.color;
                PanelD_Img.enabled = true;
                // A filled base gets a random normal item. save is false because this method saves
                // once at the end, and SetItem still refuses if another layer forbids items.
                this.SetItem(CompManager.GetItemComp(ItemType.Normal, ColorType.Rnd),false);
                break;

            // Default_Empty marks a hole. Every layer and the item are cleared, but PanelD_Comp
            // keeps the Default_Empty component with its image hidden, so the hole is still
            // written to the layer list.
            case PanelType.Default_Empty:
                this.PanelD_Comp = null;
                PanelD_Img.enabled = false;
                this.PanelB_Comp = null;
                PanelB_Img.enabled = false;
                this.PanelF_Comp = null;
                PanelF_Img.enabled = false;
                this.PanelUn_Comp = null;
                PanelUn_Img.enabled = false;
                this.PanelUp_Comp = null;
                PanelUp_Img.enabled = false;
                this.PanelT_Comp = null;
                PanelT_Img.enabled = false;
                this.Item_Comp = null;
                Item_Img.enabled = false;
                
                this.PanelD_Comp = pcomp;
                PanelD_Img.enabled = false;
                break;

            // Like Default_Empty, but the marker is shown with its own sprite and colour.
            case PanelType.Creator_Empty:
                this.PanelD_Comp = null;
                PanelD_Img.enabled = false;
                this.PanelB_Comp = null;
                PanelB_Img.enabled = false;
                this.PanelF_Comp = null;
                PanelF_Img.enabled = false;
                this.PanelUn_Comp = null;
                PanelUn_Img.enabled = false;
                this.PanelUp_Comp = null;
                PanelUp_Img.enabled = false;
                this.PanelT_Comp = null;
                PanelT_Img.enabled = false;
                this.Item_Comp = null;
                Item_Img.enabled = false;

                this.PanelD_Comp = pcomp;
                PanelD_Img.sprite = pcomp.m_Image.sprite;
                PanelD_Img.color = pcomp.m_Image.color;
                PanelD_Img.enabled = true;
                break;

            // The text shows PanelB_Value, which SetPanel_Click has already set to the anchor
            // INDEX.
            case PanelType.Stele:
                this.PanelB_Comp = pcomp;
                PanelB_Img.sprite = pcomp.m_Image.sprite;
                PanelB_Img.color = pcomp.m_Image.color;
                PanelB_Img.enabled = true;
                PanelB_Text.enabled = true;
                PanelB_Text.text = PanelB_Value.ToString();
                break;

            case PanelType.Jam:
            case PanelType.Wafer_floor:
            case PanelType.Stele_Hide:

                // The floor is added only when every existing layer allows TogetherMission. The
                // base added above means the cell is never empty at this point.
                if(CheckBoardMission())
                {
                    this.PanelF_Comp = pcomp;
                    PanelF_Img.sprite = pcomp.m_Image.sprite;
                    PanelF_Img.color = pcomp.m_Image.color;
                    PanelF_Img.enabled = true;
                }
                break;

            case PanelType.Fixed_Block:
            case PanelType.Bread_Block:
            case PanelType.IceCream_Creator:
            case PanelType.IceCream_Block:
            case PanelType.ConveyerBelt:
            case PanelType.Cracker:
            case PanelType.S_Tree:
            case PanelType.MagicColor:
            case PanelType.Ring:
                // The rotation is reset because ConveyerBeltUpdate rotates this shared image;
                // without the reset, another Un type placed over a belt would inherit the belt's
                // angle.
                this.PanelUn_Comp = pcomp;
                PanelUn_Img.sprite = pcomp.m_Image.sprite;
                PanelUn_Img.color = pcomp.m_Image.color;
                PanelUn_Img.enabled = true;
                PanelUn_Img.transform.localEulerAngles = Vector3.zero;
                switch (PanelUn_Comp.m_PanelType)
                {
                    // Redraws using the belt info this board already holds; a drag rewires that
                    // info later in ConveyerBeltSetting.
                    case PanelType.ConveyerBelt:
                        ConveyerBeltUpdate(save);
                        break;
                }
                break;
            // Jewel tree parts take the whole cell: every layer except the base is cleared first,
            // along with the item.
            case PanelType.JewelTree_A:
            case PanelType.JewelTree_B:
            case PanelType.JewelTree_C:
            case PanelType.JewelTree_D:
                this.PanelB_Comp = null;
                PanelB_Img.enabled = false;
                this.PanelF_Comp = null;
                PanelF_Img.enabled = false;
                this.PanelUn_Comp = null;
                PanelUn_Img.enabled = false;
                this.PanelUp_Comp = null;
                PanelUp_Img.enabled = false;
                this.PanelT_Comp = null;
                PanelT_Img.enabled = false;
                this.Item_Comp = null;
                Item_Img.enabled = false;
                this.PanelUn_Comp = pcomp;
                PanelUn_Img.sprite = pcomp.m_Image.sprite;
                PanelUn_Img.color = pcomp.m_Image.color;
                PanelUn_Img.enabled = true;
                PanelUn_Img.transform.localEulerAngles = Vector3.zero;
                break;
            // Cake parts clear Un, Up, T and the item, but leave the stele and floor layers in
            // place.
            case PanelType.Cake_A:
            case PanelType.Cake_B:
            case PanelType.Cake_C:
            case PanelType.Cake_D:
                this.PanelUn_Comp = null;
                PanelUn_Img.enabled = false;
                this.PanelUp_Comp = null;
                PanelUp_Img.enabled = false;
                this.PanelT_Comp = null;
                PanelT_Img.enabled = false;
                this.Item_Comp = null;
                Item_Img.enabled = false;
                this.PanelUn_Comp = pcomp;
                PanelUn_Img.sprite = pcomp.m_Image.sprite;
                PanelUn_Img.color = pcomp.m_Image.color;
                PanelUn_Img.enabled = true;
                PanelUn_Img.transform.localEulerAngles = Vector3.zero;
                break;
            case PanelType.Bottle_Cage:
            case PanelType.Ice_Cage:
            case PanelType.Lolly_Cage:
                this.PanelUp_Comp = pcomp;
                PanelUp_Img.sprite = pcomp.m_Image.sprite;
                PanelUp_Img.color = pcomp.m_Image.color;
                PanelUp_Img.enabled = true;  
                break;
            // Creators clear every layer except the base, along with the item, and then sit on the
            // Up layer.
            case PanelType.Creator_Key_TimeBomb:
            case PanelType.Creator_Key_Food:
            case PanelType.Creator_Key:
            case PanelType.Creator_Sprial_TimeBomb:
            case PanelType.Creator_Food_TimeBomb:
            case PanelType.Creator_Food_Sprial:
            case PanelType.Creator_TimeBomb:
            case PanelType.Creator_Sprial:
            case PanelType.Creator_Food:
                this.PanelB_Comp = null;
                PanelB_Img.enabled = false;
                this.PanelF_Comp = null;
                PanelF_Img.enabled = false;
                this.PanelUn_Comp = null;
                PanelUn_Img.enabled = false;
                this.PanelUp_Comp = null;
                PanelUp_Img.enabled = false;
                this.PanelT_Comp = null;
                PanelT_Img.enabled = false;
                this.Item_Comp = null;
                Item_Img.enabled = false;
                this.PanelUp_Comp = pcomp;
                PanelUp_Img.sprite = pcomp.m_Image.sprite;
                PanelUp_Img.color = pcomp.m_Image.color;
                PanelUp_Img.enabled = true;
                break;
            // Warp images sit at fixed offsets, In lower at y -70 and Out higher at y -10, and are
            // resized to their sprite. The label shows PanelT_Value.
            case PanelType.Warp_Out:
            case PanelType.Warp_In:
                this.PanelT_Comp = pcomp;
                PanelT_Img.sprite = pcomp.m_Image.sprite;
                PanelT_Img.color = pcomp.m_Image.color;
                PanelT_Img.enabled = true;
                if (pcomp.m_PanelType == PanelType.Warp_In)
                {
                    PanelT_Img.rectTransform.localPosition = new Vector3(40f, -70f, 0f);
                }
                else if(pcomp.m_PanelType == PanelType.Warp_Out)
                {
                    PanelT_Img.rectTransform.localPosition = new Vector3(40f, -10f, 0f);
                }
                PanelT_Img.SetNativeSize();
                PanelT_Text.enabled = true;
                PanelT_Text.text = PanelT_Value.ToString();
                break;
            // These use the same spot as Warp_In but carry no number, so the value is zeroed and
            // the label hidden.
            case PanelType.JellyBearStart:
            case PanelType.FoodArrive:
                this.PanelT_Comp = pcomp;
                PanelT_Img.sprite = pcomp.m_Image.sprite;
                PanelT_Img.color = pcomp.m_Image.color;
                PanelT_Img.enabled = true;
                PanelT_Img.rectTransform.localPosition = new Vector3(40f, -70f, 0f);
                PanelT_Img.SetNativeSize();
                PanelT_Text.enabled = false;
                PanelT_Value = 0;
                break;
        }

        if (save)
            this.SaveCopyData();
    }

    /// <summary>
    /// Right-click removal. Only the layer that pcomp's type belongs to is cleared, and only if it
    /// holds something; the component actually on that layer is not compared with pcomp. Deleting
    /// the base turns the cell into a hole, and deleting a hole restores a filled base.
    /// </summary>
    public void DeletePanel(PanelComp pcomp)
    {
        switch (pcomp.m_PanelType)
        {
            case PanelType.Default_Full:
                this.PanelD_Comp = null;
                this.PanelD_Img.enabled = false;
                this.PanelB_Comp = null;
                this.PanelB_Img.enabled = false;
                this.PanelF_Comp = null;
                this.PanelF_Img.enabled = false;
                this.PanelUn_Comp = null;
                this.PanelUn_Img.enabled = false;
                this.PanelUp_Comp = null;
                this.PanelUp_Img.enabled = false;
                this.PanelT_Comp = null;
                this.PanelT_Img.enabled = false;
                this.Item_Comp = null;
                this.Item_Img.enabled = false;
                // Also removes the drop images; Default_Empty then saves the hole.
                Drop_EBoard.DeleteDropImage();
                this.SetPanel(CompManager.GetPanelComp(PanelType.Default_Empty));
                break;
            case PanelType.Default_Empty:
            case PanelType.Creator_Empty:
                // SetPanel with Default_Full also puts a random item back.
                this.SetPanel(CompManager.GetPanelComp(PanelType.Default_Full));
                break;
            case PanelType.Stele:
                if (this.PanelB_Comp == null) break;
                this.PanelB_Comp = null;
                this.PanelB_Img.enabled = false;
                this.PanelB_Value = 0;
                this.PanelB_Text.enabled = false;
                break;
            case PanelType.Jam:
            case PanelType.Wafer_floor:
            case PanelType.Stele_Hide:
                if (this.PanelF_Comp == null) break;
                this.PanelF_Comp = null;
                this.PanelF_Img.enabled = false;
                break;
            case PanelType.Fixed_Block:
            case PanelType.Bread_Block:
            case PanelType.IceCream_Creator:
            case PanelType.IceCream_Block:
            case PanelType.ConveyerBelt:
            case PanelType.Cracker:
            case PanelType.S_Tree:
            case PanelType.MagicColor:
            case PanelType.Ring:
            case PanelType.JewelTree_A:
            case PanelType.JewelTree_B:
            case PanelType.JewelTree_C:
            case PanelType.JewelTree_D:
                if (this.PanelUn_Comp == null) break;
                this.PanelUn_Comp = null;
                this.PanelUn_Img.enabled = false;
                this.PanelUn_Img_Sub.enabled = false;
                break;
            case PanelType.Cake_A:
            case PanelType.Cake_B:
            case PanelType.Cake_C:
            case PanelType.Cake_D:
                if (this.PanelUn_Comp == null) break;
                this.PanelUn_Comp = null;
                this.PanelUn_Img.enabled = false;
                this.PanelUn_Img_Sub.enabled = false;
                break;
            case PanelType.Bottle_Cage:
            case PanelType.Ice_Cage:
            case PanelType.Lolly_Cage:
                if (this.PanelUp_Comp == null) break;
                this.PanelUp_Comp = null;
                this.PanelUp_Img.enabled = false;
                break;
            case PanelType.Creator_Key_TimeBomb:
            case PanelType.Creator_Key_Food:
            case PanelType.Creator_Key:
            case PanelType.Creator_Sprial_TimeBomb:
            case PanelType.Creator_Food_TimeBomb:
            case PanelType.Creator_Food_Sprial:
            case PanelType.Creator_TimeBomb:
            case PanelType.Creator_Sprial:
            case PanelType.Creator_Food:
                if (this.PanelUp_Comp == null) break;
                this.PanelUp_Comp = null;
                this.PanelUp_Img.enabled = false;
                break;
            case PanelType.JellyBearStart:
            case PanelType.FoodArrive:
            case PanelType.Warp_Out:
            case PanelType.Warp_In:
                if (this.PanelT_Comp == null) break;
                this.PanelT_Comp = null;
                this.PanelT_Img.enabled = false;
                this.PanelT_Value = 0;
                this.PanelT_Text.enabled = false;
                break;

        }

        // If the removed panel type forbade items, a random normal item is put back. SetItem skips
        // it when a remaining layer still forbids items.
        if (!CheckPossbleItem(pcomp))
            this.SetItem(CompManager.GetItemComp(ItemType.Normal, ColorType.Rnd), false);

        this.SaveCopyData();

    }

    /// <summary>
    /// Places icomp only when the cell has a layer and every layer allows items. A null item or a
    /// refused cell leaves the current item unchanged.
    /// </summary>
    public void SetItem(ItemComp icomp, bool save = true)
    {
        if (icomp == null) return;
        if (!CheckPossbleItem()) return;

        this.Item_Comp = icomp;
        Item_Img.sprite = icomp.m_Image.sprite;
        Item_Img.color = icomp.m_Image.color;
        Item_Img.enabled = true;
        if(save)
            this.SaveCopyData();
    }

    /// <summary>
    /// With EditorManager's isControl held, the item is cleared for good; otherwise it is swapped
    /// for a random normal item, so a plain right-click keeps the cell filled. An empty cell
    /// returns at once without saving.
    /// </summary>
    public void DeleteItem(ItemComp icomp)
    {
        if (this.Item_Comp == null) return;

        this.Item_Comp = null;
        Item_Img.enabled = false;
        if (EditorManager.Instance.isControl)
        {
            this.SaveCopyData();
        }
        else
        {
            this.SetItem(CompManager.GetItemComp(ItemType.Normal, ColorType.Rnd));
        }
    }

    /// <summary>
    /// Rewrites this cell's entries in the stage data from scratch: drop directions, the layer
    /// list, and the item type and colour. It then refreshes the editor's info text. The edit paths
    /// in this class end here, so the stage data follows each edit.
    /// </summary>
    public void SaveCopyData()
    {
        // ToArray stores a snapshot of the current drop components.
        CCS.DropDirs[INDEX] = Drop_EBoard.DropComps.ToArray();

        // Clearing first keeps repeated saves from piling up entries.
        CCS.panels[INDEX].listinfo.Clear();

        PanelData tmpData = new PanelData();

        if (PanelD_Comp != null)
        {
            tmpData.paneltype = PanelD_Comp.m_PanelType;
            tmpData.defence = PanelD_Comp.Defence;
            CCS.panels[INDEX].listinfo.Add(tmpData);
        }

        if (PanelB_Comp != null)
        {
            tmpData = new PanelData();
            tmpData.paneltype = PanelB_Comp.m_PanelType;
            tmpData.defence = PanelB_Comp.Defence;
            tmpData.value = PanelB_Value;
            CCS.panels[INDEX].listinfo.Add(tmpData);
        }

        if (PanelF_Comp != null)
        {
            tmpData = new PanelData();
            tmpData.paneltype = PanelF_Comp.m_PanelType;
            tmpData.defence = PanelF_Comp.Defence;
            CCS.panels[INDEX].listinfo.Add(tmpData);
        }

        if (PanelUn_Comp != null)
        {
            tmpData = new PanelData();
            tmpData.paneltype = PanelUn_Comp.m_PanelType;
            tmpData.defence = PanelUn_Comp.Defence;
            switch (PanelUn_Comp.m_PanelType)
            {
                case PanelType.ConveyerBelt:
                    // Only a conveyor carries extra data: its ConveyerBeltInfo as JSON, so the
                    // chain role, directions and WaropIndex are saved with it.
                    tmpData.addData = JsonFx.Json.JsonWriter.Serialize(m_ConveyerBeltInfo);
                    break;
            }
            CCS.panels[INDEX].listinfo.Add(tmpData);
        }

        if (PanelUp_Comp != null)
        {
            tmpData = new PanelData();
            tmpData.paneltype = PanelUp_Comp.m_PanelType;
            tmpData.defence = PanelUp_Comp.Defence;
            CCS.panels[INDEX].listinfo.Add(tmpData);
        }

        if (PanelT_Comp != null)
        {
            tmpData = new PanelData();
            tmpData.paneltype = PanelT_Comp.m_PanelType;
            tmpData.defence = PanelT_Comp.Defence;
            tmpData.value = PanelT_Value;
            CCS.panels[INDEX].listinfo.Add(tmpData);
        }

        // None/None is written when there is no item, so a removed item does not linger from an
        // earlier save.
        CCS.items[INDEX] = ItemType.None;
        CCS.colors[INDEX] = ColorType.None;

        if (Item_Comp != null)
        {
            CCS.items[INDEX] = this.Item_Comp.m_ItemType;
            CCS.colors[INDEX] = this.Item_Comp.m_ColorType;
        }

        Edit_Mgr.TextInfoUpdate();
    }

    /// <summary>
    /// Adds this board once. A board entered again keeps its first place, so the chain follows
    /// first visits.
    /// </summary>
    public void ListEboard_Add()
    {
        if(List_EBoard == null)
        {
            List_EBoard = new List<EBoard>();
        }

        if (!List_EBoard.Contains(this))
        {
            List_EBoard.Add(this);
        }
    }

    public void ListEboard_Clear()
    {
        if (List_EBoard != null)
        {
            List_EBoard.Clear();
        }
    }

    /// <summary>
    /// Runs on pointer up. If a conveyor is selected and the drag covered at least two boards, they
    /// become a chain in visiting order: the first is Start with its in side fixed to Left, the
    /// last is End with its out side fixed to Right, and each in side points at the previous board
    /// and each out side at the next. For drag 10, 11, 20: 10 is Start with out Right, 11 is Mid
    /// with in Left and out Bottom, 20 is End with in Top, and all get WaropIndex 10.
    /// </summary>
    public void ConveyerBeltSetting()
    {
        if (EditorManager.Instance.SelectComp == null) return;
        if (EditorManager.Instance.SelectComp.m_CompType != CompType.Panel) return;
        PanelComp tmpPanelComp = (PanelComp)EditorManager.Instance.SelectComp;
        if (tmpPanelComp.m_PanelType != PanelType.ConveyerBelt) return;

        if(EBoard.List_EBoard != null && EBoard.List_EBoard.Count > 1)
        {
            for(int i = 0; i < EBoard.List_EBoard.Count; i++)
            {
                if(i == 0)
                {
                    EBoard.List_EBoard[0].m_ConveyerBeltInfo.Type = ConveyerBeltType.Start;
                    EBoard.List_EBoard[0].m_ConveyerBeltInfo.Dir_In = ConveyerBeltDir.Left;
                    EBoard.List_EBoard[0].m_ConveyerBeltInfo.Dir_Out = GeDirOtherBoard(EBoard.List_EBoard[0].INDEX,EBoard.List_EBoard[1].INDEX);
                    EBoard.List_EBoard[0].m_ConveyerBeltInfo.WaropIndex = EBoard.List_EBoard[0].INDEX;
                }
                else if(i == EBoard.List_EBoard.Count -1)
                {
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.Type = ConveyerBeltType.End;
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.Dir_In = GeDirOtherBoard(EBoard.List_EBoard[i].INDEX,EBoard.List_EBoard[i - 1].INDEX);
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.Dir_Out = ConveyerBeltDir.Right;
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.WaropIndex = EBoard.List_EBoard[0].INDEX;
                }
                else
                {
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.Type = ConveyerBeltType.Mid;
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.Dir_In = GeDirOtherBoard(EBoard.List_EBoard[i].INDEX,EBoard.List_EBoard[i - 1].INDEX);
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.Dir_Out = GeDirOtherBoard(EBoard.List_EBoard[i].INDEX,EBoard.List_EBoard[i + 1].INDEX);
                    EBoard.List_EBoard[i].m_ConveyerBeltInfo.WaropIndex = EBoard.List_EBoard[0].INDEX;
                }
                // Each board redraws and saves here. A Start and an End that end up facing each
                // other close into a loop at this point.
                EBoard.List_EBoard[i].ConveyerBeltUpdate();
            }
        }

    }

    /// <summary>
    /// Direction from c_index toward o_index. Columns are compared first, so any column difference
    /// gives Left or Right even when the rows differ too, and adjacency is not required. For
    /// example, 10 to 11 is Right, 10 to 19 is Bottom, and equal indices fall through to Bottom.
    /// </summary>
    public ConveyerBeltDir GeDirOtherBoard(int c_index, int o_index)
    {
        ConveyerBeltDir tmpDir = ConveyerBeltDir.Left;

        int myX = c_index % 9;
        int myY = (c_index / 9) ;
        int o_X = o_index %9;
        int o_Y = (o_index / 9) ;

        if(myX > o_X)
        {
            tmpDir = ConveyerBeltDir.Left;
        }
        else if(myX < o_X)
        {
            tmpDir = ConveyerBeltDir.Right;
        }
        else if(myY > o_Y)
        {
            tmpDir = ConveyerBeltDir.Top;
        }
        else
        {
            tmpDir = ConveyerBeltDir.Bottom;
        }

        return tmpDir;
    }

    /// <summary>
    /// Redraws the belt from Dir_In and Dir_Out, detects a closed loop, shows or hides the end
    /// marker, and saves unless save is false.
    /// </summary>
    public void ConveyerBeltUpdate(bool save = true)
    {
        // The numeric distance between the two directions picks the sprite. Exactly 2 uses
        // ConveyerBelt1 rotated by Dir_In × -90 degrees; any other distance uses ConveyerBelt2.
        int tmpInt = Mathf.Abs((int)m_ConveyerBeltInfo.Dir_In - (int)m_ConveyerBeltInfo.Dir_Out);
        if (tmpInt == 2)
        {
            PanelUn_Img.sprite = ConveyerBelt1;

            PanelUn_Img.transform.localEulerAngles = new Vector3(0f, 0f, ((int)m_ConveyerBeltInfo.Dir_In) * -90);
        }
        else
        {
            PanelUn_Img.sprite = ConveyerBelt2;
            // When Dir_Out.Next() equals Dir_In, the sprite is only rotated. Otherwise it is
            // flipped 180 degrees about x and rotated by Dir_In × 90, which draws the mirror
            // image.
            if (m_ConveyerBeltInfo.Dir_Out.Next() == m_ConveyerBeltInfo.Dir_In)
            {
                PanelUn_Img.transform.localEulerAngles = new Vector3(0f, 0f, ((int)m_ConveyerBeltInfo.Dir_In) * -90);
            }
            else
            {
                PanelUn_Img.transform.localEulerAngles = new Vector3(180f, 0f, ((int)m_ConveyerBeltInfo.Dir_In) * 90);
            }
        }

        // A Start looks for the End of its own chain, matched by WaropIndex. If that End is a grid
        // neighbour, the Start's in side faces it and the End's out side faces back, the belt is a
        // loop and both become Mid. Both types change before the End is redrawn, so the End's own
        // update does not search again.
        if (m_ConveyerBeltInfo.Type == ConveyerBeltType.Start)
        {
            EBoard tmpEBoard = EditorManager.Instance.m_ListEBoard.Find(find =>
            find.m_ConveyerBeltInfo.Type == ConveyerBeltType.End && find.m_ConveyerBeltInfo.WaropIndex == this.m_ConveyerBeltInfo.WaropIndex);

            if (tmpEBoard != null)
            {
                if (IsArroundBoard(INDEX, tmpEBoard.INDEX))
                {
                    if (this.m_ConveyerBeltInfo.Dir_In == GetArroundDir(INDEX, tmpEBoard.INDEX))
                    {
                        if (tmpEBoard.m_ConveyerBeltInfo.Dir_Out == GetArroundDir(tmpEBoard.INDEX, INDEX))
                        {
                           
                            m_ConveyerBeltInfo.Type = ConveyerBeltType.Mid;
                            tmpEBoard.m_ConveyerBeltInfo.Type = ConveyerBeltType.Mid;
                            tmpEBoard.ConveyerBeltUpdate();
                        }
                    }
                }
            }

        }
        else if (m_ConveyerBeltInfo.Type == ConveyerBeltType.End)
        {
            // Mirror of the check above, from the End side. The Start is set to Mid before its
            // redraw so it does not search back here, and this board turns Mid afterwards.
            EBoard tmpEBoard = EditorManager.Instance.m_ListEBoard.Find(find =>
            find.m_ConveyerBeltInfo.Type == ConveyerBeltType.Start && find.m_ConveyerBeltInfo.WaropIndex == this.m_ConveyerBeltInfo.WaropIndex);

            if (tmpEBoard != null)
            {
                if (IsArroundBoard(tmpEBoard.INDEX, INDEX))
                {
                    if (tmpEBoard.m_ConveyerBeltInfo.Dir_In == GetArroundDir(tmpEBoard.INDEX, INDEX))
                    {
                        if (this.m_ConveyerBeltInfo.Dir_Out == GetArroundDir(INDEX, tmpEBoard.INDEX))
                        {
                            tmpEBoard.m_ConveyerBeltInfo.Type = ConveyerBeltType.Mid;
                            tmpEBoard.ConveyerBeltUpdate();

                            m_ConveyerBeltInfo.Type = ConveyerBeltType.Mid;
                        }
                    }
                }
            }
        }

        // Only open ends show the marker, placed on the edge named by Dir_In for a Start or
        // Dir_Out for an End. It goes at x 10 or 70 for Left or Right (turned 90 degrees), or at y
        // -10 or -70 for Top or Bottom.
        if (m_ConveyerBeltInfo.Type == ConveyerBeltType.Start || m_ConveyerBeltInfo.Type == ConveyerBeltType.End)
        {

            PanelUn_Img_Sub.sprite = ConveyerBelt3;

            // SetNativeSize sizes the marker to its sprite before it is turned and moved.
            PanelUn_Img_Sub.enabled = true;
            PanelUn_Img_Sub.SetNativeSize();

            ConveyerBeltDir tmpDir;
            if(m_ConveyerBeltInfo.Type == ConveyerBeltType.Start)
            {
                tmpDir = m_ConveyerBeltInfo.Dir_In;
            }
            else
            {
                tmpDir = m_ConveyerBeltInfo.Dir_Out;
            }

            if (tmpDir == ConveyerBeltDir.Left)
            {
                PanelUn_Img_Sub.transform.localEulerAngles = new Vector3(0f, 0f, 90);

                PanelUn_Img_Sub.transform.localPosition = new Vector3(10,-40,0);
            }
            else if (tmpDir == ConveyerBeltDir.Right)
            {
                PanelUn_Img_Sub.transform.localEulerAngles = new Vector3(0f, 0f, 90);
                PanelUn_Img_Sub.transform.localPosition = new Vector3(70, -40, 0);
            }
            else if (tmpDir == ConveyerBeltDir.Top)
            {
                PanelUn_Img_Sub.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                PanelUn_Img_Sub.transform.localPosition = new Vector3(40, -10, 0);
            }
            else if (tmpDir == ConveyerBeltDir.Bottom)
            {
                PanelUn_Img_Sub.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                PanelUn_Img_Sub.transform.localPosition = new Vector3(40, -70, 0);
            }
        }
        else
        {
            PanelUn_Img_Sub.enabled = false;
        }

        if (save)
        {
            SaveCopyData();
        }
    }

    /// <summary>
    /// True only for the four direct neighbours. Cells are compared by column and row rather than
    /// by index difference, so the row wrap does not count: 8 and 9 differ by one index but sit in
    /// columns 8 and 0, giving false.
    /// </summary>
    public bool IsArroundBoard(int c_index, int o_index)
    {
        int myX = c_index % 9;
        int myY = (c_index) / 9;
        int o_x = o_index % 9;
        int o_y = (o_index) / 9;

        int minusX = Mathf.Abs(myX - o_x);
        int minusY = Mathf.Abs(myY - o_y);

        if(minusX == 1 && minusY == 0)
        {
            return true;
        }
        else if(minusX == 0 && minusY == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Direction from c_index to a neighbouring o_index. Anything that is not Left, Right or Top,
    /// including a non-neighbour, returns Bottom. For example, from 20 to 11 the row drops by one,
    /// giving Top; the loop test compares this result with Dir_In and Dir_Out.
    /// </summary>
    public ConveyerBeltDir GetArroundDir(int c_index,int o_index )
    {
        int myX = c_index % 9;
        int myY = (c_index) / 9;
        int o_x = o_index % 9;
        int o_y = (o_index) / 9;

        int minusX = myX - o_x;
        int minusY = myY - o_y;

        if(minusX == 1)
        {
            return ConveyerBeltDir.Left;
        }
        else if(minusX == -1)
        {
            return ConveyerBeltDir.Right;
        }
        else if (minusY == 1)
        {
            return ConveyerBeltDir.Top;
        }

        return ConveyerBeltDir.Bottom;
    }

    /// <summary>
    /// Replaces the drop images with drop_dirs without saving; null just clears them.
    /// </summary>
    public void IninDropDir(DROP_DIR[] drop_dirs = null)
    {
        this.Drop_EBoard.DeleteDropImage();

        if (drop_dirs == null) return;

        foreach (DROP_DIR dir in drop_dirs)
        {
            SetDropDir(CompManager.GetDropComp(dir), false);
        }
    }

    /// <summary>
    /// A null drop component is ignored and nothing is saved.
    /// </summary>
    public void SetDropDir(DropComp dcomp, bool save = true)
    {
        if (dcomp == null) return;

        this.Drop_EBoard.SetDropImage(dcomp);
        if (save)
            this.SaveCopyData();
    }

    /// <summary>
    /// Clears all drop images of this cell, whichever drop component is selected, then saves.
    /// </summary>
    public void DeleteDropDir(DropComp dcomp)
    {
        if (dcomp == null) return;

        this.Drop_EBoard.DeleteDropImage();
        this.SaveCopyData();
    }

    /// <summary>
    /// Starts a stroke. It marks the shared drag state, and for the left button it adds this board
    /// to the chain list before painting it; the right button erases.
    /// </summary>
    public void EventPointerDown(BaseEventData data)
    {
        isDown = true;

        PointerEventData renderData = data as PointerEventData;
        GameObject obj = renderData.pointerPress;

        if (renderData.button == PointerEventData.InputButton.Left)
        {
            isLeftDown = true;
            this.ListEboard_Add();
            OnLeftSingleDown(obj);
        }
        else if (renderData.button == PointerEventData.InputButton.Right)
        {
            isLeftDown = false;
            OnRightSingleDown(obj);
        }
        else if (renderData.button == PointerEventData.InputButton.Middle)
        {

        }
    }

    /// <summary>
    /// Paints with the current selection according to its kind; nothing happens when nothing is
    /// selected.
    /// </summary>
    public void OnLeftSingleDown(GameObject obj)
    {
        if(EditorManager.Instance.SelectComp != null)
        {
            switch(EditorManager.Instance.SelectComp.m_CompType)
            {
                case CompType.Item:
                    this.SetItem((ItemComp)EditorManager.Instance.SelectComp);
                    break;
                case CompType.Panel:
                    this.SetPanel_Click((PanelComp)EditorManager.Instance.SelectComp);
                    break;
                case CompType.Drop:
                    this.SetDropDir((DropComp)EditorManager.Instance.SelectComp);
                    break;
                case CompType.Etc:
                    this.SetEtc((EtcComp)EditorManager.Instance.SelectComp);
                    break;
            }
        }
    }

    /// <summary>
    /// Right-button counterpart: each kind is removed instead of placed.
    /// </summary>
    public void OnRightSingleDown(GameObject obj)
    {
        if (EditorManager.Instance.SelectComp != null)
        {
            switch (EditorManager.Instance.SelectComp.m_CompType)
            {
                case CompType.Item:
                    this.DeleteItem((ItemComp)EditorManager.Instance.SelectComp);
                    break;
                case CompType.Panel:
                    this.DeletePanel((PanelComp)EditorManager.Instance.SelectComp);
                    break;
                case CompType.Drop:
                    this.DeleteDropDir((DropComp)EditorManager.Instance.SelectComp);
                    break;
                case CompType.Etc:
                    this.DeleteEtc((EtcComp)EditorManager.Instance.SelectComp);
                    break;
            }
        }
    }

    /// <summary>
    /// Ends the stroke for every board, wires any conveyor chain from the collected boards, then
    /// empties the list for the next stroke.
    /// </summary>
    public void EventPointerUp(BaseEventData data)
    {
        isDown = false;
        this.ConveyerBeltSetting();
        this.ListEboard_Clear();
    }
    
    /// <summary>
    /// Hovering enables the wheel. During a stroke, the same paint or erase as the press is applied
    /// here, so dragging covers every board crossed, and a left drag also extends the chain list.
    /// </summary>
    public void EventPointerEnter(BaseEventData data)
    {
        MouseOver = true;
        if (EditorManager.Instance.SelectComp != null)
        {
            if (isDown)
            {
                if(isLeftDown)
                {
                    this.ListEboard_Add();
                    OnLeftSingleDown(this.gameObject);
                }
                else
                {
                    OnRightSingleDown(this.gameObject);
                }
            }
        }

    }
   
    public void EventPointerExit(BaseEventData data)
    {
        MouseOver = false;
    }

    /// <summary>
    /// Returns the cells a stele shape covers, with this cell at its top-left corner. Type 1 is 2
    /// wide, 2 is 2 tall, 3 is 2×2, 4 is 3 wide by 2 tall, and 5 is 2 wide by 3 tall. An unknown
    /// type, a shape leaving the 9×9 grid, or one touching an existing stele returns an empty list.
    /// </summary>
    public List<EBoard> GetSteleBoads(int type)
    {
        List<EBoard> list_eb = new List<EBoard>();

        switch(type)
        {
            case 1:
                // The last covered index must be below 81, and the shape must not start on a
                // column where it would wrap into the next row; for example, type 4 is refused in
                // columns 7 and 8.
                if (this.INDEX + 1 < 81 && this.INDEX % 9 != 8)
                {
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 1]);
                }
                break;
            case 2:
                if (this.INDEX + 9 < 81)
                {
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 9]);
                }
                break;
            case 3:
                if (this.INDEX + 9 + 1 < 81 && this.INDEX % 9 != 8)
                {
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 1]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 9]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 10]);
                }
                break;
            case 4:
                if (this.INDEX + 9 + 2 < 81 && this.INDEX % 9 != 8 && this.INDEX % 9 != 7)
                {
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 1]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 2]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 9]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 10]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 11]);
                }
                break;
            case 5:
                // Type 5 reaches two rows down, so INDEX + 19 must stay on the grid.
                if (this.INDEX + 9+9 + 1 < 81 && this.INDEX % 9 != 8)
                {
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 1]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 9]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 10]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 18]);
                    list_eb.Add(Edit_Mgr.m_ListEBoard[this.INDEX + 19]);
                }
                break;
        }
        
        // Any existing stele under the shape cancels the whole placement.
        for(int i =0; i < list_eb.Count;i++)
        {
            if(list_eb[i].PanelB_Comp != null && list_eb[i].PanelB_Comp.m_PanelType == PanelType.Stele)
            {
                list_eb.Clear();
                break;
            }
        }
        

        return list_eb;
    }

    /// <summary>
    /// Only Focus is handled: the mark is shown and INDEX is added to the stage focus list once.
    /// The info text refreshes either way.
    /// </summary>
    public void SetEtc(EtcComp ecomp)
    {
        switch(ecomp.m_EtcType)
        {
            case EtcType.Focus:
                this.Etc_Img.sprite = ecomp.m_Image.sprite;
                this.Etc_Img.enabled = true;
                if (!CCS.focus.Contains(INDEX))
                {
                    CCS.focus.Add(INDEX);
                }
                break;
        }
        Edit_Mgr.TextInfoUpdate();
    }

    /// <summary>
    /// Hides the Focus mark and removes INDEX from the focus list if present, then refreshes the
    /// info text.
    /// </summary>
    public void DeleteEtc(EtcComp ecomp)
    {
        switch (ecomp.m_EtcType)
        {
            case EtcType.Focus:
                this.Etc_Img.enabled = false;
                if (CCS.focus.Contains(INDEX))
                {
                    CCS.focus.Remove(INDEX);
                }
                break;
        }
        Edit_Mgr.TextInfoUpdate();
    }
}
