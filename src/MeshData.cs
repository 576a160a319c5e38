using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skin mesh as a fan: vertex 0 is its centre and the others its rim, in order around it.
/// Angles are degrees counter-clockwise from +x.
/// </summary>
public class MeshData
{
    /// <summary>
    /// The faces that use one vertex.
    /// </summary>
    public class NormMap
    {
        public List<int> faces = new List<int>();
    }

    public NormMap[] mapping;
    public int[] tris;
    public Vector3[] facenorms;

    private Mesh mesh;
    private Vector3[] vertices;
    private float[] angles;
    private float[] radii;
    private Action<Mesh> onApply;
    private Queue<Vector2> changes = new Queue<Vector2>();

    public MeshData(Mesh mesh)
    {
        this.mesh = mesh;
        vertices = (Vector3[])mesh.vertices.Clone();
        angles = new float[vertices.Length - 1];
        radii = new float[vertices.Length - 1];
        for (int i = 0; i < radii.Length; i++)
        {
            Vector3 d = vertices[i + 1] - vertices[0];
            angles[i] = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
            radii[i] = new Vector2(d.x, d.y).magnitude;
        }
    }

    /// <summary>
    /// A new mesh whose count rim vertices lie at even angles on the closed outline.
    /// </summary>
    public MeshData(Vector2[] outline, int count, Action<Mesh> onApply)
    {
        this.onApply = onApply;
        mesh = new Mesh();
        vertices = new Vector3[count + 1];
        angles = new float[count];
        radii = new float[count];
        int[] triangles = new int[count * 3];
        for (int i = 0; i < count; i++)
        {
            angles[i] = i * 360f / count;
            radii[i] = OutlineDistance(outline, angles[i]);
            triangles[i * 3] = 0;
            triangles[i * 3 + 1] = (i + 1) % count + 1;
            triangles[i * 3 + 2] = i + 1;
        }
        mesh.triangles = triangles;
        RecalculateVertrices();
        mesh.vertices = (Vector3[])vertices.Clone();
    }

    /// <summary>
    /// How far the closed outline is from the origin in that direction.
    /// </summary>
    private static float OutlineDistance(Vector2[] outline, float angle)
    {
        Vector2 d = Direction(angle);
        float best = 0;
        for (int i = 0; i < outline.Length; i++)
        {
            Vector2 p = outline[i];
            Vector2 e = outline[(i + 1) % outline.Length] - p;
            float denom = d.x * e.y - d.y * e.x;
            if (Mathf.Abs(denom) < 1e-6f)
            {
                continue;
            }
            float t = (p.x * e.y - p.y * e.x) / denom;
            float u = (p.x * d.y - p.y * d.x) / denom;
            if (t >= 0 && u >= 0 && u <= 1)
            {
                best = Mathf.Max(best, t);
            }
        }
        return best;
    }

    private static Vector2 Direction(float angle)
    {
        return new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
    }

    /// <summary>
    /// Moves the rim vertices within half a step of angle in to radius from the centre, never out.
    /// </summary>
    public void ModifyVerticesRound(float angle, float radius)
    {
        float half = 180f / radii.Length;
        for (int i = 0; i < radii.Length; i++)
        {
            float delta = Mathf.Abs(Mathf.Repeat(angles[i] - angle + 180, 360) - 180);
            if (delta <= half && radius < radii[i])
            {
                radii[i] = radius;
                Vector2 p = Direction(angles[i]) * radius;
                vertices[i + 1] = vertices[0] + new Vector3(p.x, p.y, vertices[i + 1].z - vertices[0].z);
            }
        }
    }

    public void ModifyVerticesRoundQueue(float angle, float radius)
    {
        changes.Enqueue(new Vector2(angle, radius));
    }

    public void ApplyUpdate()
    {
        while (changes.Count > 0)
        {
            Vector2 change = changes.Dequeue();
            ModifyVerticesRound(change.x, change.y);
        }
        Write();
    }

    /// <summary>
    /// The coroutine form of ApplyUpdate: one queued change a frame.
    /// </summary>
    public IEnumerator Apply()
    {
        while (changes.Count > 0)
        {
            Vector2 change = changes.Dequeue();
            ModifyVerticesRound(change.x, change.y);
            Write();
            yield return null;
        }
    }

    public void RecalculateVertrices()
    {
        RecalculateVertrices(1, 1, false);
    }

    /// <summary>
    /// Rebuilds the rim from the radii, scaled to span width across and height up; the radii and
    /// angles follow the scaled rim.
    /// </summary>
    public void RecalculateVertrices(float width, float height)
    {
        RecalculateVertrices(width, height, true);
    }

    private void RecalculateVertrices(float width, float height, bool fit)
    {
        Vector2[] rim = new Vector2[radii.Length];
        Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
        Vector2 max = -min;
        for (int i = 0; i < rim.Length; i++)
        {
            rim[i] = Direction(angles[i]) * radii[i];
            min = new Vector2(Mathf.Min(min.x, rim[i].x), Mathf.Min(min.y, rim[i].y));
            max = new Vector2(Mathf.Max(max.x, rim[i].x), Mathf.Max(max.y, rim[i].y));
        }
        float sx = fit && max.x > min.x ? width / (max.x - min.x) : 1;
        float sy = fit && max.y > min.y ? height / (max.y - min.y) : 1;
        for (int i = 0; i < rim.Length; i++)
        {
            Vector2 p = new Vector2(rim[i].x * sx, rim[i].y * sy);
            vertices[i + 1] = vertices[0] + new Vector3(p.x, p.y, 0);
            radii[i] = p.magnitude;
            if (radii[i] > 0)
            {
                angles[i] = Mathf.Atan2(p.y, p.x) * Mathf.Rad2Deg;
            }
        }
    }

    /// <summary>
    /// Reads the mesh's triangles and maps each vertex to the faces that use it; with
    /// eulerTriangles, vertices at one position share their faces.
    /// </summary>
    public void BuildNormalMapping(Mesh mesh, bool eulerTriangles)
    {
        tris = mesh.triangles;
        Vector3[] verts = mesh.vertices;
        mapping = new NormMap[verts.Length];
        for (int i = 0; i < verts.Length; i++)
        {
            mapping[i] = new NormMap();
        }
        for (int f = 0; f < tris.Length / 3; f++)
        {
            for (int k = 0; k < 3; k++)
            {
                int v = tris[f * 3 + k];
                for (int w = 0; w < verts.Length; w++)
                {
                    if (w == v || (eulerTriangles && verts[w] == verts[v]))
                    {
                        mapping[w].faces.Add(f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each face's unit normal, and each vertex normal as the normalised sum over its faces.
    /// </summary>
    public void RecalculateNormals()
    {
        Vector3[] verts = mesh.vertices;
        facenorms = new Vector3[tris.Length / 3];
        for (int f = 0; f < facenorms.Length; f++)
        {
            Vector3 a = verts[tris[f * 3]];
            facenorms[f] = Vector3.Cross(verts[tris[f * 3 + 1]] - a, verts[tris[f * 3 + 2]] - a).normalized;
        }
        Vector3[] normals = new Vector3[verts.Length];
        for (int v = 0; v < normals.Length; v++)
        {
            foreach (int f in mapping[v].faces)
            {
                normals[v] += facenorms[f];
            }
            normals[v] = normals[v].normalized;
        }
        mesh.normals = normals;
    }

    private void Write()
    {
        mesh.vertices = (Vector3[])vertices.Clone();
        if (onApply != null)
        {
            onApply(mesh);
        }
    }
}
