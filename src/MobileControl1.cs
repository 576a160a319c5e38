/*
 * A four-way touch pad. Pressing or dragging records the direction from this object to the pointer
 * in world space, and Update snaps it to up, down, left or right and sends that each frame to the
 * PlayerControler's sensor-assisted MoveCommond. The image for the chosen direction is lit at full
 * alpha and the others are dimmed to half, using indices 0 down, 1 right, 2 up and 3 left.
 * Releasing or leaving the area stops the move and dims every image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

[Serializable]
public class MobileControl1 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerExitHandler
{
    #region private variable
    private PlayerControler move;
    private bool isTouching;
    private Vector2 dir;
    private Camera uiCamera;
    [SerializeField]
    public Image[] gruops;
    #endregion
    #region MonoBehaviour method
    private void Awake()
    {
        uiCamera = GameObject.FindGameObjectWithTag("GuiCamera").GetComponent<Camera>();
        move = GameObject.FindGameObjectWithTag("MoveControler").GetComponent<PlayerControler>();
    }
    private void updatePoint(Vector3 pos)
    {
        // The pointer's world point minus this transform's position is normalized, so only the
        // direction counts and not how far the pointer is.
        dir = (uiCamera.ScreenToWorldPoint(pos) - transform.position).normalized;
        isTouching = true;
    }
    private void updateGroup(int dir)
    {
        // Lights only the image whose index equals dir, so -1 matches none and dims them all.
        // gruops needs four entries ordered down, right, up, left to match the indices used in
        // Update.
        for(int i = 0; i < gruops.Length; i ++)
        {
            gruops[i].color = dir == i ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0.5f);
        }
    }
    private void Update()
    {
        // Same snapping as the joystick: within 45° of up counts as up, 135° or more counts as
        // down, and anything else goes left or right by its angle to left.
        if (isTouching)
        {
            float angle = Vector2.Angle(dir, Vector2.up);
            if (angle <= 45)
            {
                move.MoveCommond(Vector2.up, Time.deltaTime);
                updateGroup(2);
            }
            else if (angle >= 135)
            {
                move.MoveCommond(Vector2.down, Time.deltaTime);
                updateGroup(0);
            }
            else
            {
                angle = Vector2.Angle(dir, Vector2.left);
                if (angle <= 45)
                {
                    move.MoveCommond(Vector2.left, Time.deltaTime);
                    updateGroup(3);
                }
                else if (angle >= 135)
                {
                    move.MoveCommond(Vector2.right, Time.deltaTime);
                    updateGroup(1);
                }
            }
        }
    }
    #endregion

    #region EventTriggle
    public void OnDrag(PointerEventData data)
    {
        updatePoint(data.position);
    }

    public void OnPointerUp(PointerEventData data)
    {
        Reset();
    }

    public void OnPointerDown(PointerEventData data)
    {
        updatePoint(data.position);
    }

    public void OnPointerExit(PointerEventData data)
    {
        Reset();
    }

    /// <summary>
    /// Stops sending in Update, dims all images and sends a zero move so listeners see the stop.
    /// </summary>
    private void Reset()
    {
        isTouching = false;
        updateGroup(-1);
        move.MoveCommond(Vector2.zero, Time.deltaTime);
    }
    #endregion
}
