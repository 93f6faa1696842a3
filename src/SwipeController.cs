using UnityEngine;

public class SwipeController : MonoBehaviour {

	Vector3 touchPosition;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	private void Swipe()
	{
	}
}
