/*
 * Runs the stage-clear sequence: the character's drop animation, then the clear text animation
 * with a sound. Last comes StageClear_Pop, which hides both, resets the drop flag, closes the top
 * popup and in Mission mode opens the next one.
 */
using UnityEngine;
using System.Collections;

public class StageClearCharacter : MonoBehaviour
{
	public GameObject clear_ani;

	public void StageClearCharacter_Down()
	{
		this.GetComponent<Animator> ().SetBool ("CHARACTER_DOWN", true);
	}

	public void StageClearTxt_Ani()
	{
		SoundManager.Instance.PlayEffect ("clear");
		clear_ani.gameObject.SetActive (true);
		StartCoroutine (startClearAni());
	}

	private IEnumerator startClearAni()
	{
		// The clip is played one frame after clear_ani is activated, and normalized time 0
		// restarts it from the beginning.
		yield return null;
		clear_ani.GetComponent<Animator>().Play("stage_clear_clip", -1, 0f);
	}

	public void StageClear_Pop()
	{
        clear_ani.gameObject.SetActive (false);
        this.gameObject.SetActive(false);
        this.GetComponent<Animator>().SetBool("CHARACTER_DOWN", false);
        Popup_Manager.INSTANCE.Popup_Pop ();
		switch(GamePlayConfig.GameMode)
		{
		case GameMode.Mission:
			// A special mission advances and saves the mission level, then shows popup 26 while
			// the level is below 5 and popup 27 otherwise; level 4 becomes 5 and shows 27. Both
			// special flags are then cleared.
			if(GameManager.Instance.m_specialmissionchk == true)
			{
                GameManager.Instance.m_GameData.NowMissionLevel++;
                SecurityPlayerPrefs.SetInt("nowmissionlevel" , GameManager.Instance.m_GameData.NowMissionLevel);
                if(GameManager.Instance.m_GameData.NowMissionLevel<5)
                {
                    Popup_Manager.INSTANCE.popup_index = 26;
                    Popup_Manager.INSTANCE.Popup_Push();
                }
                else
                {
                    Popup_Manager.INSTANCE.popup_index = 27;
                    Popup_Manager.INSTANCE.Popup_Push();
                }
                GameManager.Instance.m_specialmissionchk = false;
                GameManager.Instance.m_specialmissionstart = false;
            }
            else
            {
                // An ordinary mission clear shows popup 18; other game modes only close the top
                // popup.
                Popup_Manager.INSTANCE.popup_index = 18;
                Popup_Manager.INSTANCE.Popup_Push();
            }
			break;
		}
	}
}
