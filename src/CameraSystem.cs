/*
 * Sets up the game camera once at startup and then moves on to the following scene in build order.
 * Awake keeps this object alive across scene loads and measures the screen. It stores width
 * divided by height in ratio, sizes the iPhone5 camera's tk2d native resolution to the exact
 * screen pixels and activates that camera. ResolutionManager instead picks one of nine preset
 * cameras by exact ratio match, after switching them all off.
 */
using UnityEngine;

public class CameraSystem : MonoBehaviour {
	public const float RATIO_1_3 = 2048f / 1536f;
	public const float RATIO_1_5 = 1080f / 720f;
	public const float RATIO_1_775 = 1136f / 640f;
	public const float RATIO_1_875 = 1200f / 640f;
	public const float RATIO_1_6875 = 1080f / 640f;
	public const float RATIO_1_79 = 854f / 480f;
	public const float RATIO_1_706 = 1024f / 600f;
	public const float RATIO_1_6 = 1024f / 640f;
	public const float RATIO_1_667 = 800f / 480f;

	public GameObject cameraIphone5;
	public GameObject cameraIphone4;
	public GameObject cameraIpad;
	public GameObject camera1200x640;
	public GameObject camera1080x640;
	public GameObject camera1138x640;
	public GameObject camera1092x640;
	public GameObject camera1024x640;
	public GameObject camera1067x640;
	
	public float ratio;
	
	void Awake()
	{
		// Keeps this component alive through the scene load at the end of Awake, so
		// Skin_Loading_Setting can still read ratio afterwards.
		DontDestroyOnLoad(gameObject);
		SettingCamera();
		Application.LoadLevel(Application.loadedLevel+1);
	}

	void SettingCamera()
	{
		float width = Screen.width;
		float height = Screen.height;
		// Example: a 2048x1536 screen gives about 1.333, which equals RATIO_1_3, while a 1136x640
		// screen gives about 1.775.
		ratio = width / height;
		tk2dCamera  camera = cameraIphone5.GetComponent<tk2dCamera>();
		// The screen's own pixel size becomes the native resolution, so this camera is fitted to
		// the device and not to a preset size.
		camera.nativeResolutionHeight = (int)height;
		camera.nativeResolutionWidth = (int)width;
		cameraIphone5.SetActive(true);
		Debug.Log("width="+width+",height="+height);
	}

	void ResolutionManager()
	{
		float width = Screen.currentResolution.width;
		float height = Screen.currentResolution.height;
		ratio = (width)/(height);
		TurnOffAllCamera();
		ratio = RATIO_1_775;
		if(ratio == RATIO_1_3)
		{
			cameraIpad.SetActive(true);
		}
		else if(ratio == RATIO_1_5)
		{
			cameraIphone4.SetActive(true);
		}
		else if(ratio == RATIO_1_775)
		{
			cameraIphone5.SetActive(true);
		}
		else if(ratio == RATIO_1_875)
		{
			camera1200x640.SetActive(true);
		}
		else if(ratio == RATIO_1_6875)
		{
			camera1080x640.SetActive(true);
		}
		else if(ratio == RATIO_1_79)
		{
			camera1138x640.SetActive(true);
		}
		else if(ratio == RATIO_1_706)
		{
			camera1092x640.SetActive(true);
		}
		else if(ratio == RATIO_1_6)
		{
			camera1024x640.SetActive(true);
		}
		else if(ratio == RATIO_1_667)
		{
			camera1067x640.SetActive(true);
		}
		else
		{
			cameraIphone5.SetActive(true);
		}
	}
	
	/// <summary>
	/// Switches off each of the nine preset cameras, so the one activated afterwards is the only
	/// active one.
	/// </summary>
	void TurnOffAllCamera()
	{
		cameraIphone5.SetActive(false);
		cameraIphone4.SetActive(false);
		cameraIpad.SetActive(false);
		camera1200x640.SetActive(false);
		camera1080x640.SetActive(false);
		camera1138x640.SetActive(false);
		camera1092x640.SetActive(false);
		camera1024x640.SetActive(false);
		camera1067x640.SetActive(false);
	}
}
