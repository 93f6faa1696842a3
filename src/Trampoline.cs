/*
 * Pushes bodies that touch it: a trigger entry adds a downward force of 10, and a collision adds
 * an impulse of power along this object's up axis.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour {
    [SerializeField] private float power = 2f;

    private void OnTriggerEnter(Collider c) {
        c.GetComponent<Rigidbody>().AddForce(Vector2.up * -10f);
    }

    private void OnCollisionEnter(Collision other) {
        other.rigidbody.AddForce(transform.up * power, ForceMode.Impulse);
    }
}
