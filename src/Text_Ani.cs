/*
 * Pooled text effect that shows one sprite from text_spr. SetTextAni hides all of them and shows
 * the indexed one if it is in range, otherwise none. Two seconds later it returns the object to
 * ObjectPool.
 */
using UnityEngine;
using System.Collections.Generic;


public class Text_Ani : MonoBehaviour {
	
	public UISprite sel_spr;
	public List<UISprite> text_spr = new List<UISprite>();

	void Start () {
       
    }

	public void SetTextAni(int index)
	{
		for (int i = 0; i < text_spr.Count; ++i) {
			text_spr[i].gameObject.SetActive(false);
		}

		if (index >= 0 && index < text_spr.Count) {
			sel_spr = text_spr[index];
			text_spr[index].gameObject.SetActive (true);
		}

		// Invoke finds Restore by name, so renaming that method stops the return to the pool
		// without a compile error.
		Invoke("Restore",2);
	}

	public void Restore()
	{
		ObjectPool.Instance.Restore (this.gameObject);
	}
}
