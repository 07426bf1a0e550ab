using UnityEngine;

/// <summary>
/// Kept across scenes on the SystemManagement object: the level being played and the total score.
/// </summary>
public class GameLogicSytem : MonoBehaviour {
	public string NameXML = "level1";
	public int levelIndex = 1;
	public int score;

	/// <summary>
	/// Moves on to the next level shipped in Resources, and back to the first after the last.
	/// </summary>
	public void SetNextLevel()
	{
		levelIndex++;
		if(Resources.Load("level" + levelIndex, typeof(TextAsset)) == null)
		{
			levelIndex = 1;
		}
		NameXML = "level" + levelIndex;
	}
}
