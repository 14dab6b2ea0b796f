/// <summary>
/// Weights of the pieces a tree panel drops, one per S_TreeItemType (0 = never).
/// </summary>
public class S_TreeData
{
    public int[] weights = new int[(int)S_TreeItemType.Last];
    public int total = 0;

    public S_TreeData()
    {
        weights[(int)S_TreeItemType.Normal] = 70;
        weights[(int)S_TreeItemType.Line_X] = 10;
        weights[(int)S_TreeItemType.Line_Y] = 10;
        weights[(int)S_TreeItemType.Bomb] = 10;
    }

    public void InitTotal()
    {
        total = 0;
        for (int i = 0; i < weights.Length; i++)
            total += weights[i];
    }
}
