using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class AvatarData
{
    public string key_base;
    public string key_full;
    public float time;
}

internal class LRUCompare : IComparer<AvatarData>
{
    public int Compare(AvatarData a, AvatarData b)
    {
        // Ascending time puts least recently used entries first; e.g. 5 vs 2 gives 1, 2.2 vs 2.7 gives -1.
        return a.time.CompareTo(b.time);
    }
}
