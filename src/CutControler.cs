/*
 * Drives a 2D cutting blade that follows the pointer and passes the edge colliders it overlaps to
 * two MeshControler instances, one for skin and one for the object. Trigger callbacks sort
 * overlapping colliders into two lists by layer. Each Update hands those lists and a per-frame cut
 * length to the controllers, which fill a shared CutState that is then passed to cutStateCallback.
 * SetPos places the blade and shows it on first use, while SetEnbale, Hide and Reset switch it on
 * and off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutControler : MonoBehaviour
{
    public GameObject cursor;
    public Camera mainCamera;
    public Camera uiCamera;
    public MeshControler skinControler;
    public MeshControler objectControler;

    [SerializeField]
    public float cutSpeed = 2;
    public Vector3 offset = new Vector3(-40, 0, 0);
    
    private bool m_isCutting;
    private Collider2D cutCollider;

    private int skin_egde_layer;
    private int object_egde_layer;
    
    /// <summary>
    /// hide stops SetEnbale(true) from reactivating the blade until Reset clears it; visible tracks
    /// the last requested state.
    /// </summary>
    private bool hide;
    private bool visible;
    
    private GameObject obj;
    private List<Collider2D> skinList = new List<Collider2D>();
    private List<Collider2D> objList = new List<Collider2D>();
    /// <summary>
    /// One instance is reused and passed to cutStateCallback every frame, so listeners see the same
    /// object changed in place.
    /// </summary>
    private CutState cutstate = new CutState();

    public System.Action<CutState> cutStateCallback;
    private void Awake()
    {
        skin_egde_layer = LayerMask.NameToLayer("Skin_Edge");
        object_egde_layer = LayerMask.NameToLayer("Object_Edge");
        obj = transform.Find("Obj").gameObject;
        cutCollider = GetComponent<Collider2D>();
    }

    void Start()
    {
    }

    void Update()
    {
        if (!visible || hide || cutCollider == null)
        {
            return;
        }

        // Cut length scales with frame time: for example, cutSpeed 2 at 60 fps gives about 0.033
        // per frame.
        var cutLen = Time.deltaTime * cutSpeed;

        skinControler.HitColliderSkin(skinList, cutCollider, cutLen, objectControler.DisOrigin, cutstate);
        objectControler.HitColliderObj(objList, cutCollider, cutstate);
        cutstate.isWorking = m_isCutting;
        if(cutStateCallback != null)
            cutStateCallback(cutstate);
    }

    /// <summary>
    /// Stay also registers colliders, so ones still overlapping after StopCutting cleared the lists
    /// are picked up again; Contains keeps entries unique.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        List<Collider2D> list = collision.gameObject.layer == this.skin_egde_layer ? this.skinList : collision.gameObject.layer == this.object_egde_layer ? this.objList : null;

        if (list != null && !list.Contains(collision))
        {
            list.Add(collision);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        List<Collider2D> list = collision.gameObject.layer == this.skin_egde_layer ? this.skinList : collision.gameObject.layer == this.object_egde_layer ? this.objList : null;

        if (list != null && !list.Contains(collision))
        {
            list.Add(collision);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        List<Collider2D> list = collision.gameObject.layer == this.skin_egde_layer ? this.skinList : collision.gameObject.layer == this.object_egde_layer ? this.objList : null;

        if (list != null && list.Contains(collision))
        {
            list.Remove(collision);
        }
    }

    public void InitCtrl(MeshControler m1, MeshControler m2)
    {
        skinControler = m1;
        objectControler = m2;

        skinControler.CaulateAllLen(m2.DisOrigin);
    }
    
    // 设置刀片位置
    public void SetPos(Vector3 screenPos)
    {
        if (!visible)
        {
            SetEnbale(true);
        }

        // 坐标调整
        if (screenPos.x > Screen.width * 0.5f)
        {
            screenPos += offset;
        }
        else
        {
            screenPos -= offset;
        }

        Vector3 worldPos = uiCamera.ScreenToViewportPoint(screenPos);
        // Depth is the blade's distance from the main camera along z, so ViewportToWorldPoint
        // lands on the blade's plane.
        worldPos.z = this.gameObject.transform.position.z - mainCamera.transform.position.z;
        worldPos = mainCamera.ViewportToWorldPoint(worldPos);

        // A negative world x is mirrored: the blade sits at |x| while the Obj child keeps the true
        // x, and isClip records the flip.
        bool is_clip = worldPos.x < 0;
        cutstate.isClip = is_clip;

        worldPos.x = Mathf.Abs(worldPos.x);
        worldPos.z = 0;
        this.transform.position = worldPos;

        worldPos.x = is_clip ? -worldPos.x:worldPos.x;

        obj.transform.position = worldPos;
    }

    public void SetEnbale(bool val)
    {
        // visible is set even when hide returns early below, so a hidden blade counts as visible,
        // yet Update still skips it.
        visible = val;
        if (!val)
        {
            // Disabling resets the shared state and reports it once, so listeners see cutting
            // stop.
            if(cutStateCallback != null && cutstate != null)
            {
                cutstate.ReSet();
                cutStateCallback(cutstate);
            }
        }
        if(hide && val)
        {
            return;
        }
        if (this.gameObject != null)
        {
            this.gameObject.SetActive(val);
        }
        if (obj != null)
        {
            obj.SetActive(val);
        }
        if (!val)
        {
            StopCutting();
        }
        else
        {
            StartCutting();
        }
    }

    public void Reset()
    {
        hide = false;
        SetEnbale(false);
    }

    public void Hide()
    {
        hide = true;
        SetEnbale(false);
    }

    public void SetSize(float size)
    {
        transform.localScale = new Vector3(size, size, 1);
    }

    public void StopCutting()
    {
        m_isCutting = false;
        if(skinList != null)
        {
            skinList.Clear();
        }
        if(objList != null)
        {
            objList.Clear();
        }
    }

    public void StartCutting()
    {
        m_isCutting = true;
    }
}

public class CutState{
    public bool isClip;
    public Vector2 cutObjPos;
    public Vector2 cutSkinPos;
    public int cutObjCount;
    public int cutSkinCount;
    public bool isWorking;

    public float cutLen;

    /// <summary>
    /// Zeroes every field; SetEnbale(false) calls this before the callback.
    /// </summary>
    public void ReSet(){
        isClip = false;
        cutObjPos = Vector2.zero;
        cutSkinPos = Vector2.zero;
        cutObjCount = 0;
        cutSkinCount = 0;
        cutLen = 0;
        isWorking = false;
    }
}
