/*
 * Turns pointer presses and drags on a UI stick image into two virtual axes between -1 and 1,
 * which are registered with CnInputManager while the component is enabled, and uses strong pushes
 * to turn two scene transforms. OnPointerDown places the base and stick or hands the press to
 * OnDrag. OnDrag moves and limits the stick, writes both axis values and raises direction flags.
 * OnPointerUp restores the start layout and zeroes the axes. A self-restarting coroutine reads the
 * flags and applies one small rotation per step: sideways pushes spin mainTransform about the
 * world Y axis, and up or down pushes tilt angleRotation about its own X axis.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
namespace CnControls
{
    public class CustomSimpleJoystick1 : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
    {
        public Transform mainTransform;
        public Transform angleRotation;
        /// <summary>
        /// Set in Start from the y component of mainTransform's local rotation quaternion, and
        /// raised by 0.5 on each rightward rotation step.
        /// </summary>
        private float myValue;
        /// <summary>
        /// True once a push passes the threshold. The coroutine rotates and restarts only while
        /// this is set, and resetMovement clears it.
        /// </summary>
        private bool rotationOn;
        /// <summary>
        /// Guard that keeps one coroutine chain alive even though OnDrag calls StartCoroutine on
        /// every drag event past the threshold.
        /// </summary>
        private bool rotationRunning;
        private bool rightRotation = false ;
        private bool leftRotation = false ;
        private bool upRotation = false ;
        private bool downRotation = false;
        public int joyStickNo;
        /// <summary>
        /// Stick offset, in anchored units, that maps to an axis value of 1. A larger offset either
        /// drags the base along or is clamped back to this distance.
        /// </summary>
        public float MovementRange = 50f;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        [Space(15)]
        [Tooltip("Should the joystick be hidden on release?")]
        public bool HideOnRelease = false;
        [Tooltip("Should the Base image move along with the finger without any constraints?")]
        public bool MoveBase = true;
        [Tooltip("Should the joystick snap to finger? If it's FALSE, the MoveBase checkbox logic will be ommited")]
        public bool SnapsToFinger = true;
        [Tooltip("Constraints on the joystick movement axis")]
        public ControlMovementDirection JoystickMoveAxis = ControlMovementDirection.Both;
        [Tooltip("Image of the joystick base")]
        public Image JoystickBase;
        [Tooltip("Image of the stick itself")]
        public Image Stick;
        [Tooltip("Touch Zone transform")]
        public RectTransform TouchZone;

        public Camera CurrentEventCamera { get; set; }

        private Vector2 _initialStickPosition;
        /// <summary>
        /// The stick's current neutral point, from which the axis offset is measured. It starts at
        /// the initial stick position and moves with the base when the finger drags past
        /// MovementRange.
        /// </summary>
        private Vector2 _intermediateStickPosition;
        private Vector2 _initialBasePosition;
        private RectTransform _baseTransform;
        private RectTransform _stickTransform;
        private float _oneOverMovementRange;

        protected VirtualAxis HorizontalAxis;
        protected VirtualAxis VerticalAxis;

        /// <summary>
        /// Caches the transforms and the start layout before OnEnable or any pointer event uses
        /// them, so Stick and JoystickBase must be assigned.
        /// </summary>
        private void Awake()
        {
            // Cache movement transform components
            _stickTransform = Stick.GetComponent<RectTransform>();
            _baseTransform = JoystickBase.GetComponent<RectTransform>();

            // Set initial stick position. That need to be fetched, in case if we are gonna move the base later.
            _initialStickPosition = _stickTransform.anchoredPosition;
            _intermediateStickPosition = _initialStickPosition;
            _initialBasePosition = _baseTransform.anchoredPosition;

            // Set initial transform values.
            _stickTransform.anchoredPosition = _initialStickPosition;
            _baseTransform.anchoredPosition = _initialBasePosition;

            // Cache this value to increase performance on the critical path. (OnDrag method)
            _oneOverMovementRange = 1f / MovementRange;

            // Starting hidden means the joystick appears only while a press is held.
            if (HideOnRelease)
                Hide(true);
        }

        void Start()
        {
        myValue = mainTransform.localRotation.y;
        }

        private void OnEnable()
        {
            // The ?? keeps the same VirtualAxis instances across disable and enable, so the
            // manager unregisters and re-registers the same objects each time.
            HorizontalAxis = HorizontalAxis ?? new VirtualAxis(HorizontalAxisName);
            VerticalAxis = VerticalAxis ?? new VirtualAxis(VerticalAxisName);

            CnInputManager.RegisterVirtualAxis(HorizontalAxis);
            CnInputManager.RegisterVirtualAxis(VerticalAxis);
        }

        private void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(HorizontalAxis);
            CnInputManager.UnregisterVirtualAxis(VerticalAxis);
            // Disabling stops the running rotation chain, so the next push starts a new one.
            rotationRunning = false;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            var touchPos = eventData.position;

            // When the event carries no camera, the last camera seen is reused.
            CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
            Vector3 worldTouchPos;
            // Projects the screen point onto the plane of the stick rectangle. Writing that world
            // position and then reading anchoredPosition gives the touch in the parent's anchored
            // coordinates.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(_stickTransform, touchPos, CurrentEventCamera, out worldTouchPos);
            _stickTransform.position = worldTouchPos;
            Vector2 stickAnchorPos = _stickTransform.anchoredPosition;

            // A cleared axis bit in JoystickMoveAxis pins that coordinate to the neutral point, so
            // that axis reads 0.
            if ((JoystickMoveAxis & ControlMovementDirection.Horizontal) == 0)
                stickAnchorPos.x = _intermediateStickPosition.x;

            if ((JoystickMoveAxis & ControlMovementDirection.Vertical) == 0)
                stickAnchorPos.y = _intermediateStickPosition.y;

            _stickTransform.anchoredPosition = stickAnchorPos;
            //  Base Movement 
            Vector2 normalizedPos = new Vector2(stickAnchorPos.x, stickAnchorPos.y) - _intermediateStickPosition;
            var movement = normalizedPos.magnitude;
            var movementDirection = normalizedPos / movement;

            // Example with MovementRange 50 and an offset of (80, 0): with MoveBase and
            // SnapsToFinger, dragDelta is 30, so the base and the neutral point both shift by (30,
            // 0) and the offset becomes (50, 0). Otherwise the stick itself is put back at the
            // neutral point plus (50, 0).
            if (movement > MovementRange)
            {
                if (MoveBase && SnapsToFinger)
                {
                    // Tiny brainf*ck. If dont know how this works, leave it as it is
                    var dragDelta = normalizedPos.magnitude - MovementRange;
                    var finalDelta = movementDirection * dragDelta;
                    _baseTransform.anchoredPosition += finalDelta;
                    _intermediateStickPosition += finalDelta;
                }
                else
                {
                    _stickTransform.anchoredPosition = _intermediateStickPosition + movementDirection * MovementRange;
                }
            }

            // Re-read after the possible clamp or base shift, so the axis values use the final
            // offset.
            stickAnchorPos = _stickTransform.anchoredPosition;
            normalizedPos = new Vector2(stickAnchorPos.x, stickAnchorPos.y) - _intermediateStickPosition;

            // Example: an offset of (30, -40) with range 50 gives 0.6 and -0.8. Because -0.8 is
            // not below -0.8, no direction flag is raised. The clamp keeps both results within -1
            // to 1.
            var horizontalMovement = Mathf.Clamp(normalizedPos.x *_oneOverMovementRange, -1f, 1f);
            var verticalMovement   = Mathf.Clamp(normalizedPos.y*_oneOverMovementRange, -1f, 1f);
            HorizontalAxis.Value = horizontalMovement;
            VerticalAxis.Value = verticalMovement;

            // Each axis beyond ±0.8 sets its direction flag and starts a rotation chain unless one
            // is running. The opposite flag is cleared, so only one direction per axis is active.
            if (horizontalMovement > 0.8f)
            {
                rotationOn = true;
                rightRotation = true;
                leftRotation = false;
                StartCoroutine(rotationCoroutine());
            }
            else
            {
                rightRotation = false;
            }

            if (horizontalMovement < -0.8f)
            {
                rotationOn = true;
                leftRotation = true;
                rightRotation = false;
                StartCoroutine(rotationCoroutine());
            }
            else
            {
                leftRotation = false;
            }

            if (verticalMovement > 0.8f)
            {
                rotationOn = true;
                upRotation = true;
                downRotation = false;
                StartCoroutine(rotationCoroutine());
            }
            else
            {
                upRotation = false;
            }

            if (verticalMovement < -0.8f)
            {
                rotationOn = true;
                downRotation = true;
                upRotation = false;
                StartCoroutine(rotationCoroutine());
            }
            else
            {
                downRotation = false;
            }
        }


        /// <summary>
        /// Each run waits one step, applies one rotation from the current flags and then starts a
        /// fresh run of itself. Rotation therefore continues step by step until rotationOn is
        /// cleared, every direction flag is false, or the coroutines are stopped.
        /// </summary>
        IEnumerator rotationCoroutine()
        {
            // One chain runs at a time: a start while one waits for its step ends at once.
            if (rotationRunning)
                yield break;
            rotationRunning = true;
            // A zero-second wait still yields, so the run resumes on a later frame, giving about
            // one rotation per frame.
            yield return new WaitForSeconds(0f);
            rotationRunning = false;
            if (rotationOn)
            {
                float rotation = 0f;

                // Horizontal flags take precedence: while left or right is set, up and down are
                // ignored. When OnDrag has cleared all four flags, the run ends without
                // restarting.
                if (rightRotation || leftRotation)
                {
                    if (rightRotation)
                    {
                        // Transform.Rotate takes degrees, so this turns about 2 degrees per
                        // second. At 60 frames per second, one step is about 0.033 degrees.
                        rotation = Time.deltaTime * 2f;
                        myValue = myValue + .5f;
                    }
                    else if (leftRotation)
                    {
                        rotation = Time.deltaTime * -2f;
                    }
                    // Space.World spins about the world vertical axis, whatever tilt mainTransform
                    // itself has.
                    mainTransform.Rotate(0f,rotation, 0f, Space.World);
                    StartCoroutine(rotationCoroutine());
                }
                else if (upRotation || downRotation)
                {
                    if (upRotation)
                    {

                        rotation = Time.deltaTime * -2f;
                     
                    }
                    else if (downRotation)
                    {
                        rotation = Time.deltaTime * 2f;
                    }
                    // Rotate with no space argument turns about angleRotation's own local X axis.
                    angleRotation.Rotate(rotation, 0f, 0f);
                    StartCoroutine(rotationCoroutine());

                }
               
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // StopAllCoroutines ends the rotation chain, and any other coroutine started on this
            // component, before the layout is reset.
            StopAllCoroutines();
            // The rotation chain stops at once; resetMovement lets the next push start another.
            resetMovement();
            // Restores base, stick and neutral point to the layout cached in Awake, so the next
            // press starts from the start position.
            _baseTransform.anchoredPosition = _initialBasePosition;
            _stickTransform.anchoredPosition = _initialStickPosition;
            _intermediateStickPosition = _initialStickPosition;
            // Zeroing both axes means readers of CnInputManager see no input after release.
            HorizontalAxis.Value = VerticalAxis.Value = 0f;
            if (HideOnRelease)
                Hide(true);
        }

        /// <summary>
        /// With SnapsToFinger, the base and stick both jump under the finger, and the neutral point
        /// becomes the stick's new anchored position, so the press itself reads as zero input.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (HideOnRelease)
                Hide(false);

            // Without snapping, the press goes through OnDrag. It is then measured from the fixed
            // neutral point and can set axis values and start rotation at once.
            if (SnapsToFinger)
            {
                var touchPos = eventData.position;

                CurrentEventCamera = eventData.pressEventCamera ?? CurrentEventCamera;
                Vector3 stickPos;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(_stickTransform, touchPos, CurrentEventCamera, out stickPos);
                Vector3 globalPos;
                RectTransformUtility.ScreenPointToWorldPointInRectangle(_baseTransform, touchPos, CurrentEventCamera, out globalPos);

                _baseTransform.position = globalPos;
                _stickTransform.position = stickPos;

                _intermediateStickPosition = _stickTransform.anchoredPosition;
            }

            else
                OnDrag(eventData);
        }
        /// <summary>
        /// Only the base and stick objects are switched on or off.
        /// </summary>
        private void Hide(bool isHidden)
        {
            JoystickBase.gameObject.SetActive(!isHidden);
            Stick.gameObject.SetActive(!isHidden);
        }
        /// <summary>
        /// Clears rotationOn and rightRotation and lifts the single-chain guard, so the next strong
        /// push can start a new chain. The left, up and down flags are left for OnDrag to
        /// recompute.
        /// </summary>
        private void resetMovement()
        {
            rotationOn = false;
            rightRotation = false;
            rotationRunning = false;



        }
    }
}
