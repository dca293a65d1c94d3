using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using System;

public class FacebookController : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Facebook setup runs only on Android; other platforms skip it.
		if(Application.platform == RuntimePlatform.Android)
		{
			if (!FB.IsInitialized) 
			{
				FB.Init (InitCallback,OnHideUnity);
			} 
			else 
			{
				// The SDK stays initialised across scene loads, so later loads only log app
				// activation.
				FB.ActivateApp();
			}
		}
	}
	
	private void DeepLinkCallback (IAppLinkResult result) 
	{
		if (!String.IsNullOrEmpty (result.Url)) 
		{	
			string query = new System.Uri(result.Url).Query;	
			int index = query.IndexOf("request_ids");	
			if(index!=-1)
			{
				
			}
		}
	}
	
	private void InitCallback () 
	{
		if (FB.IsInitialized) 
		{
			FB.ActivateApp();
			// The app link is requested once the SDK has finished loading.
			FB.GetAppLink (DeepLinkCallback);
		} 
		else 
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
			
		}
	}
	
	/// <summary>
	/// Pauses the game while the Facebook overlay hides it, and resumes when it is shown again.
	/// </summary>
	void OnHideUnity (bool isGameShown) 
	{
		if (!isGameShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	static void LoginFacebook()
	{
		List<string> permissions = new List<string> ();
		permissions.Add ("public_profile");
		permissions.Add ("email");
		permissions.Add ("user_friends");		
		FB.LogInWithReadPermissions (permissions, AuthCallback);	
	}
	
	private static void AuthCallback (ILoginResult result) {
		if (FB.IsLoggedIn) {
			AccessToken aToken = AccessToken.CurrentAccessToken;
			Debug.Log(aToken.UserId);
			
			foreach (string perm in aToken.Permissions) {
				Debug.Log(perm);
			}
			// A share asked for before the login opens its dialog now that the login has finished.
			if (linkToShare != null) {
				FB.ShareLink (new System.Uri(linkToShare), string.Empty,string.Empty,null,ShareCallback);
				linkToShare = null;
			}

		} else {
			Debug.Log("User cancelled login");
		}
	}	
	
	static FacebookDelegate<IGraphResult> dp;
	static string linkToShare;
	
	public static void ShareLink (string link)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// The share dialog opens from AuthCallback, once the login has finished.
			linkToShare = link;
			LoginFacebook();
		}
	}	
	
	private static void ShareCallback (IShareResult result) 
	{
		// A cancelled share counts as an error, so the logged Error may be empty.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error)) {
			Debug.Log("ShareLink Error: "+result.Error);
		} else if (!String.IsNullOrEmpty(result.PostId)) {
			// Print post identifier of the shared content
			Debug.Log(result.PostId);
		} else {
			Debug.Log("ShareLink success!");
		}
	}
	
	private void ShareImage()
	{
	}
	
	private void InviteFriend()
	{
		// Adds one text object per friend, with the friend's first name, under the scene object
		// named Grid.
		FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)",
		       HttpMethod.GET,
		       delegate (IGraphResult result)
		       {
					foreach(object o in (IEnumerable<object>)((IDictionary<string,object>)result.ResultDictionary["friends"])["data"])
					{
						GameObject go = new GameObject();
						go.transform.parent = GameObject.Find("Grid").transform;
						go.AddComponent<UnityEngine.UI.Text>().text = ((IDictionary<string,object>)o)["first_name"].ToString();
					}
					return;
		       });	
		
		FB.Mobile.ShareDialogMode = ShareDialogMode.FEED;
		
		FacebookDelegate<IAppInviteResult> method = HandleResult;
		FB.Mobile.AppInvite (
			new Uri ("https://fb.me/YOUR_APP_LINK_ID"),
			null, method);
	}
	
	private void Callback(IGraphResult result)
	{
	}	
	
	/// <summary>
	/// Null results are ignored; nothing else is done with other results.
	/// </summary>
	protected void HandleResult(IResult result) 
	{
		if (result == null) 
		{
			return;
		}
	}
}
