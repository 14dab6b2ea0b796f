// Stand-in for the Facebook SDK (Facebook.Unity): init, app activation, login of a local user with the permissions asked,
// link sharing and deferred app links, answering through the callbacks at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IShareResult : IResult
	{
		string PostId { get; }
	}

	public interface IAppLinkResult : IResult
	{
		string Url { get; }
	}

	class Result : ILoginResult, IShareResult, IAppLinkResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }
		public string PostId { get; set; }
		public string Url { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public IEnumerable<string> Permissions { get; private set; }

		internal AccessToken(IEnumerable<string> permissions)
		{
			Permissions = permissions.ToList();
		}
	}

	public sealed class FB
	{
		const string NotInitialized = "FB.Init() has not been called";

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }
		static bool s_NextShareCancelled;

		static FB()
		{
			UnityEngine.EngineHost.Resetting += () =>
			{
				IsInitialized = false;
				s_NextShareCancelled = false;
				AccessToken.CurrentAccessToken = null;
			};
		}

		/// <summary>Test switch: the next share answers as cancelled by the user.</summary>
		internal static void CancelNextShareForTest()
		{
			s_NextShareCancelled = true;
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		public static void ActivateApp() { }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			var result = new Result();
			if (!IsInitialized)
			{
				result.Error = NotInitialized;
			}
			else
			{
				AccessToken.CurrentAccessToken = new AccessToken(permissions ?? new string[0]);
				result.AccessToken = AccessToken.CurrentAccessToken;
			}
			if (callback != null) callback(result);
		}

		/// <summary>A completed share answers with no error and an empty PostId; CancelNextShareForTest makes it answer cancelled once.</summary>
		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			var result = new Result { PostId = "" };
			if (!IsInitialized) result.Error = NotInitialized;
			else if (s_NextShareCancelled) result.Cancelled = true;
			s_NextShareCancelled = false;
			if (callback != null) callback(result);
		}

		public sealed class Mobile
		{
			/// <summary>The app was not opened from a link, so the answer carries no URL.</summary>
			public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
			{
				var result = new Result();
				if (!IsInitialized) result.Error = NotInitialized;
				if (callback != null) callback(result);
			}
		}
	}
}
