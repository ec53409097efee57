/*
 * Wraps the Android Twitter plugin. Awake registers listeners for init, authentication and post
 * results, then initialises with the consumer key pair. isAuthenticated is set when authentication
 * succeeds, or when init finds an existing session, and decides how PostMessageWithImage sends.
 * Post results are forwarded by SendMessage to handlers on this same GameObject.
 */
using UnityEngine;
using UnionAssets.FLE;

public class SocialTwitter : MonoBehaviour {
	
	const string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
	const string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";
	private bool isAuthenticated = false;
	
	public Texture2D ImageToShare;
	private string TextToShare = "Come and play this funny game! https://play.google.com/store/apps/details?id=com.ralvinia.nofatnodie";
	
	void Awake() {
		// Listeners are added before Init so that the "twitter_inited" event it raises is caught.
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("twitter_inited", OnInit);
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("authentication_succeeded", OnAuth);
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("post_succeeded", OnPostSucceed);
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("post_failed", OnPostFailed);
		
		SA_Singleton<AndroidTwitterManager>.instance.Init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
	}
	
	public void PostMessageWithImage() {
		
		if(isAuthenticated) {
			SA_Singleton<AndroidTwitterManager>.instance.Post(TextToShare, ImageToShare);
		} else {
			// Without a known session, the auth-checking call is used instead of a plain post.
			SA_Singleton<AndroidTwitterManager>.instance.PostWithAuthCheck(TextToShare, ImageToShare);
		}
	}
	
	public void PostMessageWithImageNative() {
		
		//Display standard native share-intent.
		//It is a native way to Post images
		AndroidSocialGate.StartShareIntent("Share your happiness",
		                                   "Come and play this game with me!",
		                                   ImageToShare,
		                                   string.Empty);
	}
	
	private void OnPostSucceed() {
		// SendMessage requires a receiver by default, so a component on this GameObject must
		// define TwitterPostSuccessHandler.
		gameObject.SendMessage("TwitterPostSuccessHandler");
		Debug.Log("Congrats, you just postet something to twitter");
	}
	
	private void OnPostFailed() {
		gameObject.SendMessage("TwitterPostFailHandler");
		Debug.Log("Opps, post failed, something was wrong");
	}
	
	private void OnInit() {
		Debug.Log("Social Twitter init success.");

		if(SA_Singleton<AndroidTwitterManager>.instance.IsAuthed) {
			OnAuth();
		}
	}
	
	private void OnAuth() {
		isAuthenticated = true;
	}
}
