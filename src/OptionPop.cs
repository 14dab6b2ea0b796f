using UnityEngine;

/// <summary>
/// Popup 1: settings. Init runs again whenever a popup opened from here closes, so the texts follow
/// a change of language.
/// </summary>
public class OptionPop : BackClickPop
{
	public UILabel titletxt;
	public UILabel languagetxt;
	public UILabel gamecentertxt;

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(501);
		languagetxt.text = LanguagePop.LanguageName(TableDataManager.currentLanguage);
		gamecentertxt.text = TableDataManager.GetLocalizeText(508);
	}

	public void LanguageClick()
	{
		Popup_Manager.INSTANCE.popup_index = 32;
		Popup_Manager.INSTANCE.Popup_Push();
	}

	public void GameCenterClick()
	{
		Popup_Manager.INSTANCE.popup_index = 10;
		Popup_Manager.INSTANCE.Popup_Push();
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
