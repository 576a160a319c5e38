using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cuttable body: its edges are its child colliders, and a MeshFilter's mesh on it is the skin
/// that follows them. Lengths are distances from the object's origin.
/// </summary>
public class MeshControler : MonoBehaviour
{
    #region private variable
    private MeshData meshData;
    private Dictionary<Collider2D, float> edgeLens = new Dictionary<Collider2D, float>();
    private float allLen;
    #endregion

    #region public method
    public Vector2 DisOrigin
    {
        get { return new Vector2(transform.position.x, transform.position.y); }
    }

    /// <summary>
    /// Records each edge's distance from origin, and their sum.
    /// </summary>
    public void CaulateAllLen(Vector2 origin)
    {
        edgeLens.Clear();
        allLen = 0;
        foreach (Collider2D edge in GetComponentsInChildren<Collider2D>())
        {
            if (edge.gameObject == gameObject)
            {
                continue;
            }
            float len = ((Vector2)edge.transform.position - origin).magnitude;
            edgeLens[edge] = len;
            allLen += len;
        }
    }

    /// <summary>
    /// Moves each listed edge cutLen nearer to origin (not past it); the mesh sector follows.
    /// </summary>
    public void HitColliderSkin(List<Collider2D> skinList, Collider2D cutCollider, float cutLen, Vector2 origin, CutState state)
    {
        MeshData mesh = Mesh();
        foreach (Collider2D edge in skinList)
        {
            Vector3 pos = edge.transform.position;
            Vector2 d = (Vector2)pos - origin;
            float len = d.magnitude;
            float cut = Mathf.Min(cutLen, len);
            if (cut <= 0)
            {
                continue;
            }
            Vector2 to = origin + d.normalized * (len - cut);
            edge.transform.position = new Vector3(to.x, to.y, pos.z);
            edgeLens[edge] = len - cut;
            allLen -= cut;
            if (mesh != null)
            {
                Vector3 local = transform.InverseTransformPoint(edge.transform.position);
                mesh.ModifyVerticesRoundQueue(Mathf.Atan2(local.y, local.x) * Mathf.Rad2Deg, new Vector2(local.x, local.y).magnitude);
            }
            state.cutSkinCount++;
            state.cutLen += cut;
            state.cutSkinPos = to;
        }
        if (mesh != null)
        {
            mesh.ApplyUpdate();
        }
    }

    public void HitColliderObj(List<Collider2D> objList, Collider2D cutCollider, CutState state)
    {
        if (objList.Count == 0)
        {
            return;
        }
        state.cutObjCount += objList.Count;
        state.cutObjPos = objList[0].transform.position;
    }
    #endregion

    #region private method
    private MeshData Mesh()
    {
        if (meshData == null)
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (filter != null && filter.mesh != null)
            {
                meshData = new MeshData(filter.mesh);
            }
        }
        return meshData;
    }
    #endregion
}
