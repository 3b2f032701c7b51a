/*
 * Turns pointer drags on a UI joystick into two CrossPlatformInputManager virtual axes and, in
 * slider mode, into one latched swipe direction. Pointer down places the back stick unless it is
 * fixed and sets the image alpha. Drags move the stick within a circle of MovementRange canvas
 * units and pass its position to UpdateVirtualAxes. Pointer up recentres the stick and clears the
 * direction. The axes are created on enable and removed on disable, and Update lets W, A, S and D
 * drive them too.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.EventSystems;
using UniRx;

public class VJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Canvas canvas;
    public Camera camera;
    
    /// <summary>
    /// When false, each press moves the back stick under the pointer and makes that spot the origin
    /// for drag offsets.
    /// </summary>
    public bool IsJoystickFixed = false;
    public bool IsReturnMove = true;
    public bool IsFade = false;

    public bool IsSlider = false;
    /// <summary>
    /// Becomes true when a slider swipe picks a direction and stays true until pointer up, so later
    /// drags in the same press cannot change directionV2.
    /// </summary>
    [HideInInspector]
    public BoolReactiveProperty isSelectDirection  = new BoolReactiveProperty(false);

    public Vector2 directionV2;
    
    public string horizontalAxisName = "Horizontal";
    public string verticalAxisName = "Vertical";

    public GameObject BackStick;
    public GameObject Stick;
    
    /// <summary>
    /// A stick offset of this many canvas units gives an axis value of 1.
    /// </summary>
    public int MovementRange = 100;

    /// <summary>
    /// Horizontal dead zone in normalized units; 0 turns off both the dead zone and the quadratic
    /// curve.
    /// </summary>
    public float sensitivityTurn = 0;
    public float sensitivitySwype = 0.5f;


    private Vector3 m_StartPosStick, m_StartPosBackStick;
    private CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;
    private CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;

    private RectTransform backStickRect, stickRect;
    private Image backStickImage, stickImage;
    //----------------------------------------------
    private void UpdateVirtualAxes(Vector3 value)
    {
        // m_StartPosStick is zero, so for a stick at (50, -80) and range 100 this gives delta
        // (-0.5, -0.8): the horizontal axis gets 0.5 and the vertical axis gets -0.8.
        var delta = m_StartPosStick - value;
        delta.y = -delta.y;
        delta /= MovementRange;
        
        if (IsSlider && !isSelectDirection.Value) {
            // Horizontal tests run first, so a diagonal past the threshold on both axes reads as
            // left or right; with sensitivitySwype 0.5 the example above selects right.
            if (-delta.x <= -sensitivitySwype) {
                directionV2 = Vector2.left;
            } else if (-delta.x >= sensitivitySwype) {
                directionV2 = Vector2.right;
            } else if (delta.y <= -sensitivitySwype) {
                directionV2 = Vector2.down;
            } else if (delta.y >= sensitivitySwype) {
                directionV2 = Vector2.up;
            }
            isSelectDirection.Value = isSelectDirection.Value || directionV2 != Vector2.zero;
        }

        if (sensitivityTurn > 0)
        {
            // Inside ±sensitivityTurn the value becomes 0; outside it the value is shifted toward
            // zero and squared with its sign kept. With threshold 0.2, delta.x -0.5 becomes -0.3
            // and then -0.09, so the horizontal axis reads 0.09. The vertical value is never
            // shaped.
            if (delta.x > -sensitivityTurn && delta.x < sensitivityTurn)
            {
                delta.x = 0;
            }
            else
            {
                delta.x = delta.x >= sensitivityTurn ? delta.x - sensitivityTurn : delta.x;
                delta.x = delta.x <= -sensitivityTurn ? delta.x + sensitivityTurn : delta.x;
                delta.x = delta.x * delta.x * (delta.x < 0 ? -1 : 1); // quadratic
            }
        }

        m_HorizontalVirtualAxis.Update(-delta.x);
        m_VerticalVirtualAxis.Update(delta.y);
    }
    //----------------------------------------------
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 newPos = Vector3.zero;
        
        // pixelToCanvas turns screen pixels into canvas units. The offset is measured from the back
        // stick position and truncated to whole units.
        int value = (int)(eventData.position.x * pixelToCanvas - m_StartPosBackStick.x);
        // Each axis is clamped on its own, so a far diagonal gives (100, 100) at range 100;
        // ClampMagnitude then pulls it back to about (70.7, 70.7), onto the circle.
        value = Mathf.Clamp(value, -MovementRange, MovementRange);
        newPos.x = value;

        value = (int)(eventData.position.y * pixelToCanvas - m_StartPosBackStick.y);
        value = Mathf.Clamp(value, -MovementRange, MovementRange);
        newPos.y = value;

        stickRect.localPosition = Vector3.ClampMagnitude(m_StartPosStick + newPos, MovementRange);

        UpdateVirtualAxes(stickRect.localPosition);
    }
    //----------------------------------------------
    public void OnPointerDown(PointerEventData eventData)
    {

        if (!IsJoystickFixed)
        {
            // Storing the new position makes later OnDrag offsets relative to where this press
            // began.
            backStickRect.anchoredPosition3D = eventData.position * pixelToCanvas;
            m_StartPosBackStick = backStickRect.anchoredPosition3D;
        }

        if (IsFade)
        {
            backStickImage.CrossFadeAlpha(1, 0.1f, true);
            stickImage.CrossFadeAlpha(1, 0.1f, true);
        }

        // This runs after the fade block, so in slider mode both images are hidden at once even
        // when IsFade is set.
        if (IsSlider) {
            backStickImage.CrossFadeAlpha(0, 0f, true);
            stickImage.CrossFadeAlpha(0, 0f, true);
        }
    }
    //----------------------------------------------
    public void OnPointerUp(PointerEventData eventData)
    {
        isSelectDirection.Value = false;
        directionV2 = Vector2.zero;
        stickRect.localPosition = Vector3.zero;
        
        // Axes are zeroed here only when IsReturnMove is true. Otherwise they keep the last drag
        // value after release.
        if (IsReturnMove)
        {
            UpdateVirtualAxes(stickRect.localPosition);
        }
        
        if (IsFade)
        {
            backStickImage.CrossFadeAlpha(0, 0.5f, true);
            stickImage.CrossFadeAlpha(0, 0.5f, true);
        }
    }
    //----------------------------------------------
    float pixelToCanvas;
    //----------------------------------------------
    void Start()
    {
        backStickRect = BackStick.GetComponent<RectTransform>();
        stickRect = Stick.GetComponent<RectTransform>();

        backStickImage = BackStick.GetComponent<Image>();
        stickImage = Stick.GetComponent<Image>();

        m_StartPosStick = Vector3.zero;
        // The back stick position at Start is used by OnDrag when the joystick is fixed and by
        // Reset; presses on a non-fixed joystick overwrite it.
        m_StartPosBackStick = backStickRect.anchoredPosition3D;

        // A 1080-unit canvas on a 2160-pixel screen gives 0.5, so pixel 400 maps to 200 canvas
        // units.
        pixelToCanvas = canvas.GetComponent<RectTransform>().rect.height / camera.pixelHeight;
    }
    //----------------------------------------------
    void OnEnable()
    {
        CreateVirtualAxes();
    }
    //----------------------------------------------
    void OnDisable()
    {
        m_HorizontalVirtualAxis.Remove();
        m_VerticalVirtualAxis.Remove();
    }
    //----------------------------------------------
    void CreateVirtualAxes()
    {
        m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
        CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);

        m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
        CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);

        // OnEnable runs before Start, so pixelToCanvas is set before any pointer event. Each
        // re-enable also picks up a changed screen height.
        pixelToCanvas = canvas.GetComponent<RectTransform>().rect.height / camera.pixelHeight;
    }
    //----------------------------------------------
    public void Reset()
    {
        // After a press on a non-fixed joystick, this is that press's position, not the position
        // at Start; the stick itself is not moved.
        backStickRect.anchoredPosition3D = m_StartPosBackStick;

        m_HorizontalVirtualAxis.Update(0);
        m_VerticalVirtualAxis.Update(0);
    }

    // дебаг дла пк
    private void Update()
    {
        // Held keys write the axis every frame. With W and S both held, S runs later and leaves
        // -1, and D likewise wins over A. Drag events write the same axes.
        if (Input.GetKey(KeyCode.W))
        {
            m_VerticalVirtualAxis.Update(1);
        }

        if (Input.GetKey(KeyCode.S))
        {
            m_VerticalVirtualAxis.Update(-1);
        }

        if (Input.GetKey(KeyCode.A))
        {
            m_HorizontalVirtualAxis.Update(-1);
        }

        if (Input.GetKey(KeyCode.D))
        {
            m_HorizontalVirtualAxis.Update(1);
        }


        if (Input.GetKeyUp(KeyCode.W))
        {
            m_VerticalVirtualAxis.Update(0);
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            m_VerticalVirtualAxis.Update(0);
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            m_HorizontalVirtualAxis.Update(0);
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            m_HorizontalVirtualAxis.Update(0);
        }
    }
}
