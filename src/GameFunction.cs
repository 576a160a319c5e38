/*
 * Static 2D raycast helpers that probe a layer one unit at a time along a direction and return
 * either the last free position or the free length. The Auto variants run the same probe in four
 * directions, always in the order down, right, up, left.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameFunction 
{
    #region static function
    public static Vector2 RayCast2D(Vector2 startPos, Vector2 dir, int distance, int layer)
    {
        // Casts rays of length 1, 2, … up to distance. The first hit returns the hit object's
        // position stepped back by one dir, so an obstacle at (3,0) seen going right from the
        // origin gives (2,0).
        for (int i = 1; i < distance + 1; i++)
        {
            RaycastHit2D hit2d = Physics2D.Raycast(startPos, dir, i, layer);
            if (hit2d)
            {
                return new Vector2(hit2d.transform.position.x - dir.x, hit2d.transform.position.y - dir.y);
            }
        }
        // Nothing was hit within distance, so the result is the full reach, startPos + dir *
        // distance.
        return startPos + dir * distance;
    }

    public static Vector2[] RayCast2DAuto(Vector2 startPos, int distance, int layer)
    {
        Vector2[] v = new Vector2[4];
        v[0] = RayCast2D(startPos, Vector2.down, distance, layer);
        v[1] = RayCast2D(startPos, Vector2.right, distance, layer);
        v[2] = RayCast2D(startPos, Vector2.up, distance, layer);
        v[3] = RayCast2D(startPos, Vector2.left, distance, layer);
        return v;
    }

    public static int RayCast2D_Len(Vector2 startPos, Vector2 dir, int distance, int layer)
    {
        // The origin moves half a step forward and each ray is half a unit short, so ray i ends i
        // units from startPos. A hit on ray i means i-1 whole free units: a wall 2.3 units away is
        // first hit by ray 3, which gives 2.
        startPos += 0.5f * dir;
        for(int i = 1; i < distance + 1; i ++)
        {
            RaycastHit2D hit2d = Physics2D.Raycast(startPos, dir, i - 0.5f, layer);
            if (hit2d)
            {
                return i - 1;
            }
        }
        // No hit, so the whole distance counts as free.
        return distance;
    }

    public static int[] RayCast2DAuto_Len(Vector2 startPos, int distance, int layer)
    {
        int[] v = new int[4];
        v[0] = RayCast2D_Len(startPos, Vector2.down, distance, layer);
        v[1] = RayCast2D_Len(startPos, Vector2.right, distance, layer);
        v[2] = RayCast2D_Len(startPos, Vector2.up, distance, layer);
        v[3] = RayCast2D_Len(startPos, Vector2.left, distance, layer);
        return v;
    }
    #endregion

}
