using UnityEngine;

/// <summary>
/// Album popup; grid and scroll view are reset after GridSetting so the list starts at its first
/// item.
/// </summary>
public class TruckAlbumPop : BackClickPop
{
    public UIScrollView m_scrollView;
    public UIGrid m_grid;
    public UILabel titletxt;

    public void Init()
    {
        titletxt.text = TableDataManager.GetLocalizeText(128);

        GridSetting();
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    /// <summary>
    /// Fills the trucks already under the grid with the 6_foodcar rows, one each in order.
    /// </summary>
    void GridSetting()
    {
        CarPortTruck[] trucks = m_grid.GetComponentsInChildren<CarPortTruck>(true);
        for (int i = 0; i < trucks.Length && i < TableDataManager.Instance.m_Foodtruck.Count; ++i)
            trucks[i].SetInfo(TableDataManager.Instance.m_Foodtruck[i]);
    }
	public override void BackButtonClick ()
	{
		GetComponent<Parent_Pop>().MoveToBottom();
	}
}
