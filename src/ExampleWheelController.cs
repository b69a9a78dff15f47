/*
 * Spins this object's Rigidbody about its local X axis while the up or down arrow is held. Each
 * frame it turns the spin rate into a clamped value and writes it to a material property.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raised from Unity's default cap so the wheel can spin fast enough for the /100 scaling
        // below to matter.
        m_Rigidbody.maxAngularVelocity = 100f;
    }
    
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Up applies negative X torque, so negating makes forward spin positive. For example, -20
        // rad/s gives 0.2.
        var speed = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            // Clamped to ±0.25, so every spin past 25 rad/s either way writes the same value.
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(speed, -0.25f, 0.25f));
        }
    }

    static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once, so no string lookup happens each frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
