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
    /// Body is empty, so Reposition only lays out children already under the grid.
    /// </summary>
    void GridSetting()
    {

    }
	public override void BackButtonClick ()
	{
		GetComponent<Parent_Pop>().MoveToBottom();
	}
}
