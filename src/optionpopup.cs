/*
 * OnClick activates the option object; Start and Update are empty.
 */
using UnityEngine;

public class optionpopup : MonoBehaviour {

    public GameObject option;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnClick()
    {
        option.SetActive(true);
    }
}
