using System.Collections.Generic;

/// <summary>
/// One stage: per-cell items, colours, panels and drop directions (cell index X + Y * 9), the
/// focus cells, the move limit and mission, and the spawn settings of the pieces that can appear.
/// A new Stage is a full 9x9 board of random normal pieces, so a stage file only holds what differs.
/// </summary>
public class Stage
{
    public const int Width = 9;
    public const int Height = 9;
    public const int CellCount = Width * Height;

    public ItemType[] items = new ItemType[CellCount];
    public ColorType[] colors = new ColorType[CellCount];
    public PanelInfoList[] panels = new PanelInfoList[CellCount];
    public DROP_DIR[][] DropDirs = new DROP_DIR[CellCount][];
    public List<int> focus = new List<int>();

    public int limit_Move = 20;
    /// <summary>Colours that appear: RED up to this many.</summary>
    public int colorCount = 5;
    /// <summary>Chance in percent that a refill takes the colour of the piece below it.</summary>
    public int crazyProb = 0;
    /// <summary>True when the stage carries its own drop directions.</summary>
    public bool isUseGravity = false;

    /// <summary>
    /// OrderN: missionValue holds colours; OrderS: MissionKinds; Bear: only missionCount[0].
    /// </summary>
    public MissionType missionType = MissionType.OrderN;
    public int[] missionValue = new int[] { (int)ColorType.RED };
    public int[] missionCount = new int[] { 15 };
    public int[] starScore = new int[] { 1000, 3000, 6000 };

    public bool[] SpiralSpawnLine = new bool[Width];
    public bool[] SpiralSpawnLineY = NewLine();
    public int Spiral_MaxExist, Spiral_MinExist, Spiral_Interval, Spiral_SpawnCnt;
    public bool[] DonutSpawnLine = new bool[Width];
    public bool[] DonutSpawnLineY = NewLine();
    public int Donut_MaxExist, Donut_MinExist, Donut_Interval, Donut_SpawnCnt;
    public bool[] TimeBombSpawnLine = new bool[Width];
    public bool[] TimeBombSpawnLineY = NewLine();
    public int TimeBomb_MaxExist, TimeBomb_MinExist, TimeBomb_Interval, TimeBomb_SpawnCnt;
    /// <summary>Moves a new time bomb counts down from.</summary>
    public int TimeBomb_Count = 10;
    public bool[] MysterySpawnLine = new bool[Width];
    public bool[] MysterySpawnLineY = NewLine();
    public int Mystery_MaxExist, Mystery_MinExist, Mystery_Interval, Mystery_SpawnCnt;
    public bool[] ChameleonSpawnLine = new bool[Width];
    public bool[] ChameleonSpawnLineY = NewLine();
    public int Chameleon_MaxExist, Chameleon_MinExist, Chameleon_Interval, Chameleon_SpawnCnt;
    public bool[] KeySpawnLine = new bool[Width];
    public bool[] KeySpawnLineY = NewLine();
    public int Key_MaxExist, Key_MinExist, Key_Interval, Key_SpawnCnt;

    public Stage()
    {
        for (int i = 0; i < CellCount; i++)
        {
            items[i] = ItemType.Normal;
            colors[i] = ColorType.Rnd;
            panels[i] = new PanelInfoList();
            panels[i].listinfo.Add(new PanelData());
            DropDirs[i] = new DROP_DIR[] { DROP_DIR.U };
        }
    }

    private static bool[] NewLine()
    {
        bool[] line = new bool[Height];
        for (int i = 0; i < line.Length; i++)
            line[i] = true;
        return line;
    }

    /// <summary>
    /// Every cell takes its pieces from the side dir names (U: pieces fall from above).
    /// </summary>
    public void CreateGravity(DROP_DIR dir)
    {
        for (int i = 0; i < CellCount; i++)
            DropDirs[i] = new DROP_DIR[] { dir };
    }

    public bool HasPanel(int index, PanelType type)
    {
        return GetPanel(index, type) != null;
    }

    public PanelData GetPanel(int index, PanelType type)
    {
        if (panels[index] == null)
            return null;
        return panels[index].listinfo.Find(p => p.paneltype == type);
    }
}
