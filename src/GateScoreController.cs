using UnityEngine;

public class GateScoreController : MonoBehaviour {

	private float time;
	public float life_time = 1.5f;

	// Start is called before the first frame update
	void Start()
	{
		// Rises 0.5 and fades out over 1 s, then the object is destroyed after life_time.
		time = 0;
		iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y + 0.5f, "time", 1.0f));
		iTween.ColorTo(gameObject, iTween.Hash("a", 0f, "time", 1.0f));
	}

	// Update is called once per frame
	void Update()
	{
		time += Time.deltaTime;
		if (time > life_time)
		{
			GameObject.Destroy(gameObject);
		}
	}
}
