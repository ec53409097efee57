using UnityEngine;
using UnionAssets.FLE;
using Facebook.MiniJSON;


/// <summary>
/// Entry points for posting and inviting through Facebook.
/// </summary>
public class SocialFacebook : MonoBehaviour {

	private bool isInviteFriends;
	
	void Awake() {
	}

	// post a  message with a image
	public void PostMsgAndImage() {
	}

	// invite friends to play
	public void InviteFriends() {
	}
}
