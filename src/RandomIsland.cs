/*
 * On start, loads one of the sprites islands_0 to islands_6 from Resources at random into the
 * assigned renderer.
 */
using UnityEngine;

public class RandomIsland : MonoBehaviour 
{
	// Use this for initialization
	
    public SpriteRenderer sprite;
	void Start () 
	{
        int index = Random.Range(0,7);

        sprite.sprite = Resources.Load("islands_" + index, typeof(Sprite)) as Sprite;
	
	}
}
