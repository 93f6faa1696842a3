/*
 * Reads the first touch from Input. GetTouch returns its phase cast to TouchInfo, or
 * TouchInfo.None with no touch. GetTouchPosition returns its screen point, which
 * GetTouchWorldPosition converts to world space.
 */
using UnityEngine;

public class TouchManager : SingletonMonoBehaviour<TouchManager> {

	private Vector3 TouchPosition = Vector3.zero;

	public void Initialize(){

		this.TouchPosition = Vector3.zero;
	}

	public TouchInfo GetTouch()
	{
		if (Input.touchCount > 0) {
			return (TouchInfo)Input.GetTouch(0).phase;
		}else{
			return TouchInfo.None;
		}

	}

	public Vector3 GetTouchPosition()
	{
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);

			this.TouchPosition.x = touch.position.x;
			this.TouchPosition.y = touch.position.y;
			// z is the distance in front of the camera that ScreenToWorldPoint uses; with no touch
			// the returned point is all zero.
			this.TouchPosition.z = 10.0f;

			return this.TouchPosition;
		}else{
			return Vector3.zero;
		}
	}

	public Vector3 GetTouchWorldPosition(Camera camera)
	{
		return camera.ScreenToWorldPoint(this.GetTouchPosition());
	}
}
