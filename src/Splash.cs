/*
 * Shows the company logo and hides the other one on wake. After 0.2 seconds it loads the
 * Threematch scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Splash : MonoBehaviour {
    public UnityEngine.SpriteRenderer googlelogo;
    public UnityEngine.SpriteRenderer companylogo;
	public GameObject timechk;
	AsyncOperation operation;

	void Awake() 
	{
        googlelogo.gameObject.SetActive(false);
        companylogo.gameObject.SetActive(true);
	}

	void Start () {
        StartCoroutine(CompanylogoStart());
        // Sets a windowed 9:16 portrait size from the current width: 1080 wide gives 1920 high.
        Screen.SetResolution(Screen.width, Screen.width * 16 / 9, false);
    }
	
	IEnumerator CompanylogoStart()
	{
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene ("Threematch");
    }

	IEnumerator IOSStart()
	{
		yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene ("Threematch");
    }

	IEnumerator DebgeLogUpdate()
	{
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(DebgeLogUpdate());
	}
}
