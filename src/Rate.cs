/*
 * moveToRate sets m_ratechk, which makes OnResumePauseChk skip its ad checks, saves the rated
 * flag, opens the store page and calls Child_Pop.MoveToTop; ExitClick only does the last step.
 */
using UnityEngine;

public class Rate : BackClickPop
{
	public void Init()
	{
	}

	public void moveToRate()
	{
		GameManager.Instance.m_ratechk = true;
		GameManager.Instance.m_ratepopchk = false;
		SecurityPlayerPrefs.SetBool("raterecodechk" , true);
		GameManager.Instance.m_GameData.RateRecodeChk = true;
		Application.OpenURL("market://details?id=com.obsanor.jewelmaker");
        base.GetComponent<Child_Pop>().MoveToTop();
	}

	public void ExitClick()
	{
		GameManager.Instance.m_ratepopchk = false;
		base.GetComponent<Child_Pop>().MoveToTop();
	}

	public override void BackButtonClick()
    {
		ExitClick();
    }
}
