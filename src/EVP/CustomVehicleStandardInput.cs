/*
 * Turns button-driven input values into steer, throttle, brake and handbrake commands on a
 * VehicleController once per physics step. It also scrolls a renderer's texture according to the
 * car's velocity along one world axis. The press handlers only store integers, which FixedUpdate
 * reads on its next run. Update only latches the reset key, and FixedUpdate consumes it. The
 * static cvsi points at the last instance to run Awake, so other scripts can swap its target or
 * force the handbrake through it.
 */
using UnityEngine;
using EVP;
using UnityEngine.Advertisements;

namespace EVP
{
    public class CustomVehicleStandardInput : MonoBehaviour
    {
        // Mobile Input Section

        public GameObject completeLevelPanelCanvas1;
        public GameObject completeLevelPanelCanvas2;


        /// <summary>
        /// Assigned in Awake; if several instances exist, the last one awakened wins.
        /// </summary>
        public static CustomVehicleStandardInput cvsi;

        // For receiving inputs from the standard input system.
        public VehicleController target = null;
        public bool continuousForwardAndReverse = true; // Use forward and reverse at the same time?
        public string steerAxis = "Horizontal"; // Name of horizontal axis in input system.
        public string throttleAndBrakeAxis = "Vertical"; // Name of vertical axis in input system.
        public string handbrakeAxis = "Jump"; // Name of handbrake axis in input system.
        public KeyCode resetVehicleKey = KeyCode.Return; // When pressed, will flip the standard input's assigned vehicle over.

        public Renderer car1Renderer; // To Get Material and set Offset value
        float scrollSpeed = 2f;

        // Added to handle mobile input

        public int handbrakeValue = 0;

        /// <summary>
        /// Set in Update and cleared in FixedUpdate after ResetVehicle, so a key press that falls
        /// between physics steps still triggers exactly one reset.
        /// </summary>
        bool m_doReset = false;

        void Awake()
        {
            cvsi = this;
        }

        int levelNumber;
        Rigidbody car;
        void Start()
        {
            // Defaults to 1 when the key has never been saved.
            levelNumber = PlayerPrefs.GetInt("levelNumber", 1);

            // The Rigidbody is cached from whatever target holds at Start, so assigning a
            // different target later does not change which body drives the texture scroll.
            car = target.GetComponent<Rigidbody>();
        }

        void OnEnable()
        {
            // Falls back to a VehicleController on the same object when none was assigned.
            if (target == null)
                target = GetComponent<VehicleController>();
        }

        public void ReStart()
        {
        }
        // Update is called once per frame
        void Update()
        {
            if (target == null)
                return;

            if (Input.GetKeyDown(resetVehicleKey))
                m_doReset = true;
        }


        float steerInput;
        float forwardInput;
        float reverseInput;

        float val;
        float axisVal;

        void FixedUpdate()
        {
            // Level 1 measures motion along world X; every other level uses world Z.
            if (levelNumber == 1)
            {
                axisVal = car.velocity.x;
            }
            else
            {
                  axisVal = car.velocity.z;
            }

            // Scrolling only happens at 1 unit/s or more in either direction. Between -1 and 1 the
            // offset is left where it was, so the texture freezes; for example, at 0.5 nothing
            // changes.
            if (axisVal > 0.0f && axisVal >= 1)
            {
                val = 1f;

                // The offset grows with elapsed time, e.g. at Time.time 3 it is 3 * 2 * 1 = 6.
                // Writing sharedMaterial moves the texture on every renderer using that material.
                float offset = Time.time * scrollSpeed*val;
                car1Renderer.sharedMaterial.mainTextureOffset = new Vector2(0, offset);
            }

            else if (axisVal < 0.0f && axisVal <= -1f)
            {
                val = -1f;
                float offset = Time.time * scrollSpeed*val;
                car1Renderer.sharedMaterial.mainTextureOffset = new Vector2(0, offset);
            }

            if (target == null)
                return;


            // Comes from handBreakPressed, or from other scripts setting handbrakeValue to 1 to
            // hold the car.
            float handbrakeInput = handbrakeValue;


            // Added for mobile input

            float _throttleInput = 0;
            float _brakeInput = 0;

            if (continuousForwardAndReverse)
            {
                // Both thresholds are 0.1, so tiny speeds and tiny button values count as stopped
                // or unpressed.
                const float moveMinSpeed = 0.1f;
                const float reverseMinInput = 0.1f;
                bool moving = target.speed > moveMinSpeed;

                // Moving forward: the forward button accelerates and the reverse button brakes.
                if (moving)
                {
                    _throttleInput = forwardInput;
                    _brakeInput = reverseInput;
                }
                else if (reverseInput > reverseMinInput)
                {
                    // Stopped or rolling back with reverse held: negative throttle drives the
                    // vehicle backwards.
                    _throttleInput = -reverseInput;
                    _brakeInput = 0;
                }
                else if (forwardInput > reverseMinInput)
                {
                    // Rolling backwards faster than 0.1 while forward is held brakes instead of
                    // throttling, e.g. speed -2 and forward 1 give throttle 0 and brake 1. With
                    // neither button above 0.1 while not moving forward, both inputs stay 0.
                    if (target.speed < -moveMinSpeed)
                    {
                        _throttleInput = 0; //Going back + forwarding , throttle = 0.
                        _brakeInput = forwardInput;
                    }
                    else
                    {
                        _throttleInput = forwardInput;
                        _brakeInput = 0;
                    }
                }
            }
            else
            {
                // In this mode a Ctrl key decides whether the reverse button drives backwards or
                // brakes.
                bool reverse = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
                if (reverse == false)
                {
                    _throttleInput = forwardInput;
                    _brakeInput = reverseInput;
                }
                else
                {
                    _throttleInput = -reverseInput;
                    _brakeInput = 0;
                }
            }


            // Pass the relevant controls through to the target.
            target.steerInput = steerInput;
            target.throttleInput = _throttleInput;
            target.brakeInput = _brakeInput;
            target.handbrakeInput = handbrakeInput;


            // Do the resets
            if (m_doReset)
            {
                // Runs after the inputs are written, and the flag is cleared so the reset happens
                // only once per key press.
                target.ResetVehicle();
                m_doReset = false;
            }
        }

        /// <summary>
        /// Each handler stores the raw value as a float, where FixedUpdate picks it up.
        /// </summary>
        public void steerPressed(int a)
        {
            steerInput = a;
        }

        public void racePressed(int a)
        {
            forwardInput = a;
        }

        public void reversePressed(int a)
        {
            reverseInput = a;
        }

        public void handBreakPressed(int a)
        {
            handbrakeValue = a;
        }
    }
}
