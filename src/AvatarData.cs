using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// One cached avatar sprite paired with the float time it was stored.
/// </summary>
internal class AvatarData {
    public float time;
    public Sprite sprite;
}
