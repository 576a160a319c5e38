/*
 * Moves a role's transform along a queue of points fed by AddPath, one step per Update. AddPath
 * drops repeated points, merges collinear points of equal speed, and jumps at once to a point
 * farther than JumpDis. Update either snaps to the head point or moves toward it at that point's
 * speed, and skips ahead when more than JumpFrame points are waiting. Every position change goes
 * through SetPos, which fires moveBegin and dirChange and starts a single CheckMoveState coroutine
 * that raises moveEnd once the position stops changing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleControler : MonoBehaviour
{
    private Queue<s_path> path;
    public System.Action moveBegin;
    public System.Action moveEnd;
    public System.Action<int> dirChange;

    //超过这个帧数误差，进行瞬移
    public static int JumpFrame = 10;
    //超过这个距离，进行瞬移
    public static float JumpDis = 5.0f;
    //等待动画切换时间
    public static float WaitAnimTime = 0.1f;
    /// <summary>
    /// Recorded at the start of each Update, before any movement, so equality with the current
    /// position means the latest Update did not move the transform.
    /// </summary>
    private Vector3 lastPos;
    /// <summary>
    /// Keeps SetPos from starting a second CheckMoveState while one is still running.
    /// </summary>
    private bool isStartCoroutine;
    void Awake()
    {
        path = new Queue<s_path>();
        lastPos = transform.position;
    }

    //添加坐标点
    public void AddPath(Vector3 pos, int dir, float speed)
    {
        // The merge checks need the two newest queued points, so they run only when at least two
        // are queued.
        if (path.Count > 1)
        {
            s_path[] queued = path.ToArray();
            s_path lastBack = queued[path.Count - 1];
            s_path prevBack = queued[path.Count - 2];
            //如果最后一个路径是一样的则跳过
            if (lastBack.pos == pos)
            {
                return;
            }
            //如果三个点在同一直线上且速度一样 则替换最后一个点
            if ((prevBack.pos.x == lastBack.pos.x && lastBack.pos.x == pos.x) || (prevBack.pos.y == lastBack.pos.y && lastBack.pos.y == pos.y))
            {
                if (lastBack.speed == speed)
                {
                    // s_path is a class, so lastBack is the queued object itself and this moves
                    // the last point in place; its z, dir and speed are kept.
                    lastBack.pos.x = pos.x;
                    lastBack.pos.y = pos.y;
                    return;
                }
            }
        }

        //如果与当前坐标误差较大 则直接跳转
        if ((pos - transform.position).magnitude > RoleControler.JumpDis)
        {
            SetPos(pos, dir);
            // Pending points are dropped because the role has already jumped; e.g. a point 6 units
            // away with JumpDis 5 snaps there and empties the queue.
            path.Clear();
        }
        else
            path.Enqueue(new s_path(pos, dir, speed));
    }
    // Use this for initialization
    void Start()
    {

    }

    private void SetPos(Vector3 pos, int dir)
    {
        if (moveBegin != null)
            moveBegin();
        if (dirChange != null)
            dirChange(dir);

        transform.position = pos;

        if (!isStartCoroutine)
        {
            isStartCoroutine = true;
            StartCoroutine(CheckMoveState());
        }
    }

    IEnumerator CheckMoveState()
    {
        bool done = false;
        while (!done)
        {
            yield return new WaitForSeconds(WaitAnimTime);
            // Checked every WaitAnimTime seconds; moveEnd fires only once the position equals the
            // one stored at the start of the last Update.
            if (lastPos == transform.position && moveEnd != null)
            {
                moveEnd();
                done = true;
                isStartCoroutine = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        lastPos = transform.position;
        if (path.Count > 0)
        {
            //路径占用时间太长,则直接瞬移
            if (path.Count > JumpFrame)
            {
                // Applies JumpFrame points in one frame; e.g. 12 queued with JumpFrame 10 leaves 2
                // for later frames.
                for (int i = 0; i < JumpFrame; i++)
                {
                    s_path tempPath = path.Dequeue();
                    SetPos(tempPath.pos, tempPath.dir);
                }
                return;
            }
            else
            {
                s_path tempPath = path.Peek();
                Vector3 pos = tempPath.pos;
                int dir = tempPath.dir;
                float speed = tempPath.speed;
                //检查是否有横向的坐标跳变
                Vector2Int newPos2D = new Vector2Int(Mathf.FloorToInt(pos.x + 0.5f), Mathf.FloorToInt(pos.y + 0.5f));
                Vector2Int oldPos2D = new Vector2Int(Mathf.FloorToInt(transform.position.x + 0.5f), Mathf.FloorToInt(transform.position.y + 0.5f));
                float dis = (pos - transform.position).sqrMagnitude;

                //瞬移
                if (dis < 0.01f || ((newPos2D.x != oldPos2D.x && newPos2D.y != oldPos2D.y) && (newPos2D - oldPos2D).magnitude > 1f))
                {
                    // Snaps when within 0.1 units (squared distance under 0.01), or when the
                    // rounded cell changes on both x and y, e.g. (0,0) to (1,1); that change is
                    // always at least 1.41, so it passes the magnitude test.
                    SetPos(pos, dir);
                    path.Dequeue();
                }
                //插值移动
                else
                {
                    // Moves at most speed times frame time toward the point; the point stays
                    // queued until the snap test above is met.
                    SetPos(Vector3.MoveTowards(transform.position, pos, Time.deltaTime * speed), dir);
                }
            }
        }
    }


    private class s_path
    {
        public s_path(Vector3 _pos, int _dir, float _speed)
        {
            pos = _pos;
            dir = _dir;
            speed = _speed;
        }
        public Vector3 pos;
        public int dir;
        public float speed;
    }
}
