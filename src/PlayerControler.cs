/*
 * Moves the player's Rigidbody2D in response to stick commands and reports control input,
 * movement, position changes, collisions and triggers through optional callbacks. One MoveCommond
 * overload moves along the raw analog direction. The other moves along a snapped axis and uses
 * eight trigger sensors around the player to slide past obstacle corners. Moves go through
 * MovePosition, and posRecord with movePending chains several moves made before the next
 * FixedUpdate so they add up instead of overwriting each other.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using static MapManager;

[Serializable]
public class PlayerControler : MonoBehaviour
{//控制玩家移动
    #region public variable
    public float speed = 1;
    /// <summary>
    /// The layer name is turned into the sensor mask once in Awake, so changing it later has no
    /// effect.
    /// </summary>
    public string CheckLayer = "Obstacle";
    #endregion

    #region private variable
    private Rigidbody2D _rigidbody;
    [SerializeField]
    public Collider2D[] RadarGroup;
    /// <summary>
    /// Target of the last queued move, and whether that move is still waiting for the physics step.
    /// </summary>
    private Vector2 posRecord;
    private bool movePending;
    private Collider2D _selfCollider;
    private int touchLayer;
    #endregion
    #region public
    /// <summary>
    /// Defaults to false, so both MoveCommond overloads do nothing until it is set.
    /// </summary>
    public bool moveAble;
    public Action<Vector2> moveCallback;
    public Action<Vector2, float> ctrlCallback;
    public Action<Vector3> posCallback;
    public Action<int, Collision2D> colCallback;
    public Action<int, Collider2D> triCallback;
    #endregion

    #region MonoBehaviour method
    private void Awake()
    {
        touchLayer = LayerMask.GetMask(CheckLayer);
        _rigidbody = GetComponent<Rigidbody2D>();
        _selfCollider = GetComponent<Collider2D>();
        addCheckCollider();
    }

    /// <summary>
    /// Skipped whenever RadarGroup is non-empty, so an assigned array must hold eight sensors in
    /// this same index layout.
    /// </summary>
    private void addCheckCollider()
    {
        if (RadarGroup != null && RadarGroup.Length > 0)
        {
            return;
        }
        // Sensor radius is three quarters of the player's CircleCollider2D radius, so a player
        // without one throws here. Offsets are scaled by 3r: a radius of 1 gives r = 0.75 and puts
        // sensor 0 at (-1.125, 1.125).
        float r = gameObject.GetComponent<CircleCollider2D>().radius * 0.75f;
        RadarGroup = new Collider2D[8];
        // Index layout is 0 top-left, 1 top, 2 top-right, 3 left, 4 right, 5 bottom-left, 6
        // bottom, 7 bottom-right, and the corner checks in MoveCommond depend on it.
        Vector2[] posAdjust = new Vector2[] { new Vector2(-0.5f, 0.5f), new Vector2(0, 0.25f), new Vector2(0.5f, 0.5f), new Vector2(-0.25f, 0), new Vector2(0.25f, 0f), new Vector2(-0.5f, -0.5f), new Vector2(0, -0.25f), new Vector2(0.5f, -0.5f) };
        for (int i = 0; i < 8; i++)
        {
            GameObject check = new GameObject("check_" + i);
            check.transform.parent = transform;
            check.transform.localScale = Vector3.one;
            CircleCollider2D col = check.AddComponent<CircleCollider2D>();
            RadarGroup[i] = col;
            col.radius = r;
            col.isTrigger = true;
            // Sensors are children on the player's layer, so they move with it. As triggers they
            // detect obstacles without blocking them.
            check.layer = this.gameObject.layer;
            check.transform.localPosition = posAdjust[i] * r * 3;
        }
    }

    public void SetEnable()
    {

    }

    private void Start()
    {
        _rigidbody.velocity = Vector2.zero;
    }
    /// <summary>
    /// lastPos starts at the origin, so a player placed elsewhere reports its position on the first
    /// Update that has a listener.
    /// </summary>
    Vector3 lastPos;
    private void Update()
    {
        // Fires only on frames where the position changed. lastPos updates only while a listener
        // exists, so a listener attached later gets the current position at once.
        if (lastPos != transform.position && posCallback != null)
        {
            posCallback(transform.position);
            lastPos = transform.position;
        }
    }

    /// <summary>
    /// Passes the raw direction and deflection straight to ctrlCallback, and moveAble does not gate
    /// it.
    /// </summary>
    public void CtrlCommond(Vector2 dir, float dis)
    {
        if (ctrlCallback != null)
        {
            ctrlCallback(dir, dis);
        }
    }

    /// <summary>
    /// Analog move: dir is only reported to moveCallback, while the body moves along realDir times
    /// speed and the frame time. Starting from posRecord while a move is pending lets two calls in
    /// one physics step add up, so speed 2 and deltaTime 0.02 twice give 0.08 along realDir.
    /// </summary>
    public void MoveCommond(Vector2 dir, Vector2 realDir) //move1
    {
        if (!moveAble) return;
        if (moveCallback != null)
        {
            moveCallback(dir);
        }
        if (realDir != Vector2.zero)
        {
            Vector2 to = movePending ? posRecord : new Vector2(transform.position.x, transform.position.y);
            to += realDir * speed * Time.deltaTime;
            MoveToPos(to);

        }
    }

    /// <summary>
    /// Axis move with corner sliding. When the sensor straight ahead touches an obstacle, the move
    /// turns toward the side whose front-diagonal sensor is clear, trying down first for horizontal
    /// moves and left first for vertical ones. For example, moving left with sensor 3 blocked and
    /// sensor 5 clear turns the move down. If both diagonals are blocked the direction stays, and
    /// moveCallback still gets the requested direction.
    /// </summary>
    public void MoveCommond(Vector2 dir, float dt) //move2
    {
        if (!moveAble) return;
        if (moveCallback != null)
        {
            moveCallback(dir);
        }
        if (dir == Vector2.left)
        {
            if (RadarGroup[3].IsTouchingLayers(touchLayer) && !RadarGroup[5].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.down;
            }
            else if (RadarGroup[3].IsTouchingLayers(touchLayer) && !RadarGroup[0].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.up;
            }
        }
        else if (dir == Vector2.right)
        {
            if (RadarGroup[4].IsTouchingLayers(touchLayer) && !RadarGroup[7].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.down;
            }
            else if (RadarGroup[4].IsTouchingLayers(touchLayer) && !RadarGroup[2].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.up;
            }
        }
        else if (dir == Vector2.up)
        {
            if (RadarGroup[1].IsTouchingLayers(touchLayer) && !RadarGroup[0].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.left;
            }
            else if (RadarGroup[1].IsTouchingLayers(touchLayer) && !RadarGroup[2].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.right;
            }
        }
        else if (dir == Vector2.down)
        {
            if (RadarGroup[6].IsTouchingLayers(touchLayer) && !RadarGroup[5].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.left;
            }
            else if (RadarGroup[6].IsTouchingLayers(touchLayer) && !RadarGroup[7].IsTouchingLayers(touchLayer))
            {
                dir = Vector2.right;
            }
        }
        // A zero direction, as sent on release, leaves the body where it is.
        if (dir != Vector2.zero)
        {
            Vector2 to = movePending ? posRecord : new Vector2(transform.position.x, transform.position.y);
            to += dir * speed * Time.deltaTime;
            MoveToPos(to);

        }
    }

    /// <summary>
    /// Z is dropped and the move lands on the next physics step, so obstacles still collide. Moves
    /// made before that step go on from this one.
    /// </summary>
    public void MoveToPos(Vector3 pos)
    {
        posRecord = pos;
        movePending = true;
        _rigidbody.MovePosition(pos);
    }

    /// <summary>
    /// The physics step that follows applies the pending move.
    /// </summary>
    private void FixedUpdate()
    {
        movePending = false;
    }

    /// <summary>
    /// Uses the same phase codes as the trigger handlers: 0 enter, 1 stay, 2 exit.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (colCallback != null)
        {
            colCallback(2, collision);
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (colCallback != null)
        {
            colCallback(1, collision);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (colCallback != null)
        {
            colCallback(0, collision);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (triCallback != null)
        {
            triCallback(0, collision);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (triCallback != null)
        {
            triCallback(2, collision);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (triCallback != null)
        {
            triCallback(1, collision);
        }
    }
    
    #endregion

    #region public method
    #endregion

    #region private method

    #endregion
}
