/*
 * Adds a public Unity Sprite field to the partial AvatarData class.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class AvatarData {
    /// <summary>
    /// Defaults to null until something assigns it.
    /// </summary>
    public Sprite sprite;
}
