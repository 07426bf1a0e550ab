/*
 * Picks a loading-screen skin by screen ratio. In Start it finds the object tagged
 * SystemManagement and reads the ratio stored by its CameraSystem. It spawns the 2048x1536 prefab
 * only on an exact RATIO_1_3 match and the 1136x640 prefab for any other ratio, parenting the copy
 * here. Without that tagged object or component, nothing is spawned.
 */
using UnityEngine;

public class Skin_Loading_Setting : MonoBehaviour {
	public GameObject skin_1136x640;
	public GameObject skin_2048x1536;
	private GameObject _systemManagement; 
	// Use this for initialization
	void Start () {
		_systemManagement = GameObject.FindGameObjectWithTag("SystemManagement");
		if(_systemManagement)
		{
			CameraSystem _camerasystem_component = _systemManagement.GetComponent<CameraSystem>();
			if(!_camerasystem_component)
				return;
			if(_camerasystem_component.ratio == CameraSystem.RATIO_1_3)
			{
				GameObject obj = (GameObject)Instantiate(skin_2048x1536 , transform.position, Quaternion.identity);
				obj.name = "2048x1536";
				obj.transform.parent = transform;
			}
			else
			{
				GameObject obj = (GameObject)Instantiate(skin_1136x640 , transform.position, Quaternion.identity);
				obj.name = "1136x640";
				obj.transform.parent = transform;
			}
		}
	}
}
