/*
 * Spins the attached Rigidbody about the z axis at speedZ, set once in Start as an angular
 * velocity in radians per second.
 */
using UnityEngine;

public class AutoRotation : MonoBehaviour {
	private Rigidbody rb;

	/// <summary>回転速度。</summary>
	[SerializeField] float speedZ = -0.2f;

	void Start() {
		rb = GetComponent<Rigidbody>();
		rb.angularVelocity = new Vector3(0, 0, speedZ);
	}

	void Update() {
	}
}
