using UnityEngine;

public class Loading_PlayBtn : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// This only logs and loads no scene.
	/// </summary>
	void OnClick () {
		Debug.Log ("Click");
	}
}
