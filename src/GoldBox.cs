/*
 * Plays a box's open animation and turns off GameManager touch input while it plays. ChangeGoldBox
 * clears the flag, hides this box, shows the opened sprite and turns touch back on.
 */
using UnityEngine;

public class GoldBox : MonoBehaviour {
    public UISprite OpenGoldBox;

	public void ChangeGoldBox()
	{
        GetComponent<Animator>().SetBool("BOX_OPEN", false);
        gameObject.SetActive(false);
        OpenGoldBox.gameObject.SetActive(true);
        GameManager.Instance.m_isTouch = true;
    }
	
	public void openAniSetting()
	{
		GetComponent<Animator>().SetBool("BOX_OPEN", true);
        GameManager.Instance.m_isTouch = false;
    }
}
