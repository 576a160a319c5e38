using UnityEngine;

/// <summary>
/// Common base of managers and views.
/// </summary>
public class Base : MonoBehaviour
{
}
