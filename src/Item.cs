using UnityEngine;

/// <summary>
/// Empty placeholder behaviour with no per-frame work yet.
/// </summary>
public class Item : MonoBehaviour 
{
    
	// Use this for initialization
    
	void Start () 
    {
        
	}

    // Update is called once per frame

    void Update () 
    {

    }
}
