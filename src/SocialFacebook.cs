using UnityEngine;
using UnionAssets.FLE;
using Facebook.MiniJSON;
using System.Collections.Generic;


/// <summary>
/// Entry points for posting and inviting through Facebook.
/// </summary>
public class SocialFacebook : MonoBehaviour {

	private bool isInviteFriends;

	// The address of the image the feed shows; a setting, empty until the image is hosted.
	public string PictureToShare = string.Empty;
	private string TextToShare = "Come and play this funny game!";
	private string LinkToShare = "https://play.google.com/store/apps/details?id=com.ralvinia.nofatnodie";
	
	void Awake() {
		FB.Init(OnInit);
	}

	// post a  message with a image
	public void PostMsgAndImage() {
		isInviteFriends = false;
		FB.Feed(link: LinkToShare, linkName: TextToShare, picture: PictureToShare, callback: OnResult);
	}

	// invite friends to play
	public void InviteFriends() {
		isInviteFriends = true;
		FB.AppRequest(TextToShare, title: "Invite friends", callback: OnResult);
	}

	private void OnInit() {
		Debug.Log("Social Facebook init success.");
	}

	/// <summary>
	/// One handler for both requests: isInviteFriends picks the MenuManager handlers. An error, a
	/// cancel or a reply without a post id or request id is a failure.
	/// </summary>
	private void OnResult(FBResult result) {
		Dictionary<string, object> reply = null;
		if(result != null && string.IsNullOrEmpty(result.Error)) {
			reply = Json.Deserialize(result.Text) as Dictionary<string, object>;
		}
		bool success = reply != null && !reply.ContainsKey("cancelled")
			&& reply.ContainsKey(isInviteFriends ? "request" : "id");

		if(isInviteFriends) {
			gameObject.SendMessage(success ? "InviteSuccessHandler" : "InviteFailHandler");
		} else {
			gameObject.SendMessage(success ? "FacebookPostSuccessHandler" : "FacebookPostFailHandler");
		}
	}
}
