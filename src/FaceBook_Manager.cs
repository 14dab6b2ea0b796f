using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Facebook.Unity;
using UnityEngine.SceneManagement;

/// <summary>
/// Facebook SDK wrapper. Each Awake overwrites Instance, so the most recently loaded copy is the
/// one other scripts reach.
/// </summary>
public class FaceBook_Manager : MonoBehaviour
{
    public static FaceBook_Manager Instance;

    void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Waits one frame before touching the SDK.
        yield return null;

        // FB.Init runs only once per app run. When the SDK is already initialised, the app is
        // activated directly, and this is the only path that fetches deferred app link data.
        if (FB.IsInitialized == false)
        {
            // Initialize the Facebook SDK
            FB.Init(this.InitCallback, this.OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
            FB.Mobile.FetchDeferredAppLinkData(this.DeepLinkCallback);
        }
    }

    private void InitCallback()
    {
        // ActivateApp is called only after a successful init. A failed init is ignored.
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
        }
    }

    /// <summary>
    /// 페이스북 로그인
    /// </summary>
    public void FBLogin()
    {
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        // The result arrives in AuthCallback, which checks FB.IsLoggedIn rather than fields on the
        // result.
        FB.LogInWithReadPermissions(perms, this.AuthCallback);
    }

    /// <summary>
    /// 페이스북 로그인 결과 callback 
    /// </summary>
    /// <param name="result"></param>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;

            foreach (string perm in aToken.Permissions)
            {
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// uniry 게임이 숨겨질 때 callback
    /// </summary>
    /// <param name="isGameShown"></param>
    private void OnHideUnity(bool isGameShown)
    {
        // Setting timeScale to 0 freezes time-scaled gameplay while the SDK overlay hides the
        // game. It is restored to 1 when the game is shown again.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// 페이스북 페이지에 공유하기
    /// </summary>
    public void ShareLink()
    {
        FB.ShareLink(
            new Uri("https://community.example/page/"),                                        // 공유할 url 주소
            "Jewel Witch",                                                                      // 공유 타이틀 
            "☆ Play sweet puzzles in a wonderful world full of Jewels.",                        // 공유 친구 설명
            new Uri("https://images.example/share.png"),                                        // 공유 이미지
            callback: ShareCallback                                                             // callback
            );
    }

    /// <summary>
    /// 페이스북 공유하기 결과 callback
    /// </summary>
    /// <param name="result"></param>
    private void ShareCallback(IShareResult result)
    {
        // Gold is granted only if the share was not cancelled, has no error and has an empty
        // PostId.
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
        }
        else if (string.IsNullOrEmpty(result.PostId))
        {
            // Adds a fixed 1000 gold. The new total is stored in SecurityPlayerPrefs before the
            // world map label is refreshed, so WorldMapUI.instance must exist.
            GameManager.Instance.m_GameData.MyGold += 1000;
            SecurityPlayerPrefs.SetInt("MyGold", GameManager.Instance.m_GameData.MyGold);
            WorldMapUI.instance.MyGold.text = GameManager.Instance.m_GameData.MyGold.ToString();
        }
    }

    /// <summary>
    /// 페이스북 Deep link callback
    /// </summary>
    /// <param name="result"></param>
    private void DeepLinkCallback(IAppLinkResult result)
    {
        if (!String.IsNullOrEmpty(result.Url))
        {
        }
    }
}
