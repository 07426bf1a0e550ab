/*
 * Holds four AudioSource references set in the inspector and plays nothing itself.
 */
using UnityEngine;

public class GameAudioSystem : MonoBehaviour {

	public AudioSource background;
	public AudioSource EnemyMove;
	public AudioSource SplashExplosion;
	public AudioSource Explosion;

}
