/*
 * Spins a wheel rigidbody from the keyboard and feeds its spin rate to a shader. The Up arrow adds
 * angular acceleration about local x in the negative direction and the Down arrow in the positive;
 * Up wins if both are held.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour {

    public float acceleration;
    public Renderer motionVectorRenderer;
    private static class Uniforms {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
    private Rigidbody m_Rigidbody;
    

    void Start () {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }
	
	void Update () {
        bool accelerate = Input.GetKey(KeyCode.UpArrow);
        bool reverse = Input.GetKey(KeyCode.DownArrow);

        if (accelerate)
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (reverse)
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // For example, an angular velocity x of -40 gives 0.4, which is clamped to 0.25 before it
        // reaches _MotionAmount.
        float amount = -m_Rigidbody.angularVelocity.x / 100;
        if (motionVectorRenderer) {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(amount, -0.25f,0.25f));
        }
    }
}
