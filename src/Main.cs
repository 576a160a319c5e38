using UnityEngine;

/// <summary>
/// The first scene's entry: starts the framework.
/// </summary>
public class Main : MonoBehaviour
{
    void Start()
    {
        AppFacade.Instance.StartUp();
    }
}
