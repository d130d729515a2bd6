using UnityEngine;

public class FbScript : MonoBehaviour {

	// Raised by UIManager's Facebook buttons, acted on and cleared in UIManager.OnGUI.
	public static bool fbLogin, fbShare, fbInvite, fbLike;
}
