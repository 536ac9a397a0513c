/*
 * Spins a wheel rigidbody about its local x axis with the up and down arrow keys. It feeds the
 * spin rate, scaled and clamped, to a motion-vector material.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ExampleWheelController : MonoBehaviour
{
    private static class Uniforms
    {
        /// <summary>
        /// The property ID is resolved once and reused every frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.UpArrow))
        {   
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {   
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // For example, an angular x of -40 rad/s gives 0.4, clamped to 0.25. At the 100 rad/s cap
        // the value would reach 1 before clamping.
        var rev = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(rev, -0.25f, 0.25f));
    }
}
