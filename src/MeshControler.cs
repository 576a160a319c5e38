using UnityEngine;

public class MeshControler : MonoBehaviour
{
}
