/*
 * Spins the object about an axis through its own position at speed times pi degrees per second.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public Vector3 axis = Vector3.up;
    public float speed = 10f;

    void Start()
    {
        
    }

    void Update()
    {
        transform.RotateAround(transform.position, axis, speed * Mathf.PI * Time.deltaTime);
    }
}
