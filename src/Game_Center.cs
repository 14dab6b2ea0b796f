/*
 * Shows the sign-in state through the two buttons and the name label, and sends each action to
 * GPGS_Manager.
 */
using UnityEngine;

/// <summary>
/// Popup 10: sign-in, achievements, leaderboards and the cloud save. Achievements and leaderboards
/// sign in first when needed; GPGS_Manager then calls PopUpSetting and opens them.
/// </summary>
public class Game_Center : BackClickPop
{
	public UILabel titletxt;
	public UILabel logintxt;
	public GameObject loginbtn;
	public GameObject logoutbtn;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(508);
		PopUpSetting();
	}

	/// <summary>
	/// Only one of the login and logout buttons is active; the name label stays empty while signed
	/// out.
	/// </summary>
	public void PopUpSetting()
	{
		bool login = Social.localUser.authenticated;
		loginbtn.SetActive(!login);
		logoutbtn.SetActive(login);
		logintxt.text = login ? Social.localUser.userName : string.Empty;
	}

	public void LoginClick()
	{
		// PopUpSetting runs right after, so it shows whatever state this call leaves behind.
		GPGS_Manager.Instance.LoginGPGS();
		PopUpSetting();
	}

	public void LogoutClick()
	{
		GPGS_Manager.Instance.LogoutGPGS();
		PopUpSetting();
	}

	public void AchievementClick()
	{
		if (Social.localUser.authenticated)
		{
			GPGS_Manager.Instance.ShowAchievementsUI();
			return;
		}
		// Marks which view the pending sign-in should open; leaderboards use their own flag.
		GameManager.Instance.m_Achivementloginchk = true;
		GPGS_Manager.Instance.LoginGPGS();
	}

	public void LeaderBoardClick()
	{
		if (Social.localUser.authenticated)
		{
			GPGS_Manager.Instance.ShowLeaderboardUI();
			return;
		}
		GameManager.Instance.m_LeadBoardloginchk = true;
		GPGS_Manager.Instance.LoginGPGS();
	}

	public void SaveClick()
	{
		// Saving and loading open the same cloud slot name; only the type tells them apart.
		GPGS_Manager.Instance.OpenSavedGame("jw_sd", GPGS_Manager.SaveGameType.Save);
	}

	public void LoadClick()
	{
		GPGS_Manager.Instance.OpenSavedGame("jw_sd", GPGS_Manager.SaveGameType.Load);
	}

	public void ExitClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		ExitClick();
	}
}
