/*
 * A virtual joystick. Pointer events move a touch knob inside a circular range and store a
 * normalized direction and a 0–1 deflection, and Update sends these each frame to the
 * PlayerControler found by the MoveControler tag. With isFollowJoy on, the stick jumps to where
 * the pointer goes down and is dragged along when the pointer passes its edge. Awake needs the
 * GuiCamera and MoveControler tagged objects and the main, touch and range children. Releasing or
 * leaving the area resets the stick and sends a zero move.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

[Serializable]
public class MobileControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerExitHandler
{ //摇杆脚本
    #region public variable
    public bool isFollowJoy;
    #endregion
    #region private variable
    private PlayerControler move;
    private Transform main;
    private float dragRangeMax;
    private Vector3 startPos;
    private Vector2 touchPos; //触控的起点
    private RectTransform touch; //触摸区域
    private RectTransform range; //范围
    private bool isTouching;
    private Vector2 dir;
    private float dis;
    private Camera uiCamera;
    #endregion
    #region MonoBehaviour method
    private void Awake()
    {
        if(main == null)
        {
            main = transform.Find("main");
        }
        uiCamera = GameObject.FindGameObjectWithTag("GuiCamera").GetComponent<Camera>();
        touch = main.Find("touch") as RectTransform;
        range = main.Find("range") as RectTransform;
        // The knob's travel limit is half the range width, so a range 200 wide lets the knob move
        // 100.
        dragRangeMax = range.sizeDelta.x * 0.5f;
        startPos = main.localPosition;
        startPos.z = 0;
        move = GameObject.FindGameObjectWithTag("MoveControler").GetComponent<PlayerControler>();
    }
    #endregion
    #region public method
    public void SetTouchArea(Vector2 min_T, Vector2 max_T, Vector2 min_R, Vector2 max_R, float t)
    {
        // t = 0 gives the max sizes and t = 1 the min sizes. The drag limit is recomputed so the
        // knob stays inside the resized range.
        touch.sizeDelta = Vector2.Lerp(max_T, min_T, t);
        range.sizeDelta = Vector2.Lerp(max_R, min_R, t);
        dragRangeMax = range.sizeDelta.x * 0.5f;
    }

    #endregion
    #region EventTriggle
    public void OnDrag(PointerEventData data)
    {
        dir = (data.position - touchPos).normalized;
        float dis = (data.position - touchPos).magnitude;
        // isTouching turns on only after the pointer has moved at least 0.1 from the press point,
        // so a tap without a drag sends no commands.
        if (dis >= 0.1f)
        {
            isTouching = true;
        }

        // The stored dis is the deflection clamped to 0–1, so a drag of 150 with a limit of 100
        // gives 1. The local dis keeps the raw length for the checks below.
        this.dis = Mathf.Clamp01(dis / dragRangeMax);
        touch.localPosition = dir * Mathf.Clamp(dis, 0, dragRangeMax);

        // When following, the anchor moves so the pointer sits exactly at the limit. touchPos
        // shifts by the same amount, so later drags are measured from the moved stick.
        if (dis > dragRangeMax && isFollowJoy)
        {
            Vector3 r = transform.InverseTransformPoint(uiCamera.ScreenToWorldPoint(data.position - dir * dragRangeMax));
            r.z = 0;
            main.transform.localPosition = r;
            touchPos = data.position - dir * dragRangeMax;
        }
    }

    private void Update()
    {
        // Each frame while touching, it first sends the raw direction and deflection. It then
        // sends a snapped axis chosen by angle: within 45° of up counts as up, 135° or more counts
        // as down, and anything else is split into left or right by its angle to left.
        if (isTouching)
        {
            move.CtrlCommond(dir, dis);
            float angle = Vector2.Angle(dir, Vector2.up);
            if (angle <= 45)
            {
                move.MoveCommond(Vector2.up, dir);
            }
            else if (angle >= 135)
            {
                move.MoveCommond(Vector2.down, dir);
            }
            else
            {
                angle = Vector2.Angle(dir, Vector2.left);
                if (angle <= 45)
                {
                    move.MoveCommond(Vector2.left, dir);
                }
                else if (angle >= 135)
                {
                    move.MoveCommond(Vector2.right, dir);
                }
            }
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        Reset();
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Maps the press point through the UI camera into this object's local space, with z
        // flattened, so the stick anchor can be placed under the finger.
        Vector3 p = transform.InverseTransformPoint(uiCamera.ScreenToWorldPoint(new Vector3(data.position.x, data.position.y, 0)));
        p.z = 0;
        if (isFollowJoy)
        {
            main.transform.localPosition = p;
        }
        // touchPos stays in screen pixels, and every drag direction is measured from it.
        touchPos = data.position;
    }

    public void OnPointerExit(PointerEventData data)
    {
        Reset();
    }

    /// <summary>
    /// Sends Vector2.zero through the float overload of MoveCommond so listeners get a stop. The
    /// knob returns to centre and Update stops sending commands.
    /// </summary>
    private void Reset()
    {
        if (isFollowJoy)
        {
            main.transform.localPosition = startPos;
        }
        move.MoveCommond(Vector2.zero, Time.deltaTime);
        move.CtrlCommond(Vector2.zero, 0);
        touch.localPosition = Vector3.zero;
        isTouching = false;
    }
    #endregion
}
