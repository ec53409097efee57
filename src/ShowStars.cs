using UnityEngine;

/// <summary>
/// Show stars.
/// </summary>
public class ShowStars : MonoBehaviour {
	/// <summary>
	/// the object of the star
	/// </summary>
	public GameObject[] starObjs;
	
	/// <summary>
	/// Sets the stars.
	/// </summary>
	/// <param name="num">Number.</param>
	public void SetStars(int num) {
		// All stars are hidden first so a lower count clears earlier ones. num must stay between 0
		// and starObjs.Length.
		ResetStars();
		//显示的数量
		for (int i = 0; i < num; i++)
		{
			starObjs[i].SetActive(true);
		}
	
	}
	
	/// <summary>
	/// Resets the stars.
	/// </summary>
	public void ResetStars() {
		for(int i = 0, length = starObjs.Length; i < length; i++) {
			starObjs[i].SetActive(false);
		}
	}
}
