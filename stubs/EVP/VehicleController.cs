// Stand-in for EVP's VehicleController (the vehicle physics package), not the package itself: a
// plain controller that moves its Rigidbody from the inputs the game's input script hands it.
using System;
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        const float maxSpeed = 20f, acceleration = 5f, brakeDeceleration = 10f, turnRate = 40f;

        public float steerInput;
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;

        Rigidbody body => GetComponent<Rigidbody>();

        /// <summary>Speed along the vehicle's forward axis; negative when rolling back.</summary>
        public float speed => Vector3.Dot(body.velocity, transform.forward);

        /// <summary>Each physics step: throttle speeds it up along its forward axis, brakes slow it to 0, steer turns it while it moves.</summary>
        void FixedUpdate()
        {
            if (body.isKinematic)
                return;
            float dt = Time.deltaTime;
            float velocity = Math.Clamp(speed + throttleInput * acceleration * dt, -maxSpeed, maxSpeed);
            float braking = Math.Max(brakeInput, handbrakeInput) * brakeDeceleration * dt;
            velocity = Math.Sign(velocity) * Math.Max(Math.Abs(velocity) - braking, 0f);
            if (Math.Abs(velocity) > 0.1f)
                transform.Rotate(0f, steerInput * turnRate * dt * Math.Sign(velocity), 0f);
            body.velocity = transform.forward * velocity;
        }

        /// <summary>Sets the vehicle upright on its heading and stops it.</summary>
        public void ResetVehicle()
        {
            transform.rotation = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, 0f);
            body.velocity = Vector3.zero;
        }
    }
}
