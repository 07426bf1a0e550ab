using UnityEngine;

/// <summary>
/// Moves a wheel from leftPoint to rightPoint, dropping items behind it, then hides itself and
/// reveals the start button.
/// </summary>
public class ProgressBar : MonoBehaviour {
	public GameObject scrollWheel;
	public GameObject itemPrefab;
	public float speedMoving = 1.0f;
	public float speedRotating = 1.0f;
	public Vector3 leftPoint = new Vector3(-2.6f , 0f , 0f);
	public Vector3 rightPoint = new Vector3(5.3f , 0f , 0f);
	public float stepDistance = 0.57f;
	public float scaleSprite = 1.0f;
	
	private float lastDistance;
	private int IndexName;
	public tk2dButton btnStartAdventure;
	// Use this for initialization
	void Start () {
		scrollWheel.transform.localPosition = leftPoint;
		btnStartAdventure.ButtonUpEvent+=BtnUpStartAdventure;
		btnStartAdventure.gameObject.SetActive(false);


	}
	
	// Update is called once per frame
	void Update () {
		// Vector3 == compares approximately, so the clamped Lerp end counts as arrival.
		if(scrollWheel.transform.localPosition == rightPoint)
		{
			gameObject.SetActive(false);
			btnStartAdventure.gameObject.SetActive(true);
			return;
		}
		
		// Time.timeSinceLevelLoad counts from this scene's load and Lerp clamps t to 1. With
		// speedMoving 1 the wheel arrives one second after the loading screen opens.
		scrollWheel.transform.localPosition = Vector3.Lerp(leftPoint , rightPoint , Time.timeSinceLevelLoad * speedMoving);
		scrollWheel.transform.Rotate(new Vector3( 0 , 0, speedRotating * Time.deltaTime ));
		float newDistance = Mathf.Abs(scrollWheel.transform.localPosition.x - leftPoint.x);
		if( newDistance > lastDistance )
		{
			lastDistance =  (IndexName + 1) * stepDistance;
			GameObject obj = (GameObject)Instantiate(itemPrefab , transform.position, Quaternion.identity);
			obj.name = IndexName.ToString();
			obj.transform.parent = transform;
			// Item N sits at leftPoint.x + N * stepDistance, e.g. item 2 at -2.6 + 1.14 = -1.46.
			obj.transform.localPosition = new Vector3( leftPoint.x + (IndexName * stepDistance) , 0 , 0 );
			obj.transform.localScale = new Vector3(scaleSprite , scaleSprite , scaleSprite );
			obj.GetComponent<SpriteRenderer>().sortingOrder = 1;
			IndexName++;
		}
	}

	void BtnUpStartAdventure(tk2dButton btn)
	{
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
