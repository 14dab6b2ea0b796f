using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Popup 32: the languages named by texts 400 to 404; a choice switches the text language and
/// closes the popup.
/// </summary>
public class LanguagePop : BackClickPop
{
	public UILabel titletxt;
	public List<UILabel> languagetxt = new List<UILabel>();

	public static readonly string[] codes = { "ko", "en", "ja", "de", "fr" };

	/// <summary>
	/// Languages without a name among texts 400 to 404 show the English one's.
	/// </summary>
	public static string LanguageName(TableDataManager.Language language)
	{
		int i = System.Array.IndexOf(codes, language.ToString().ToLower());
		return TableDataManager.GetLocalizeText(400 + (i < 0 ? 1 : i));
	}

	public void Init()
	{
		titletxt.text = TableDataManager.GetLocalizeText(520);
		for (int i = 0; i < languagetxt.Count && i < codes.Length; i++)
		{
			// The language in use is marked with a star.
			languagetxt[i].text = (codes[i] == TableDataManager.currentLanguage.ToString().ToLower() ? "* " : "") + TableDataManager.GetLocalizeText(400 + i);
		}
	}

	public void LanguageClick(string code)
	{
		Singleton<TableDataManager>.Instance.LocalTextSetting(code);
		// Labels on screen look their text up again, as they do when enabled.
		foreach (UITextLocalize text in FindObjectsOfType<UITextLocalize>())
			text.SendMessage("OnEnable");
		Popup_Manager.INSTANCE.Popup_Pop();
	}

	public override void BackButtonClick()
	{
		Popup_Manager.INSTANCE.Popup_Pop();
	}
}
