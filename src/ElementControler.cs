/*
 * Forwards the 2D collision and trigger events of its GameObject to two optional callbacks,
 * tagging each event with a phase code: 0 on enter, 1 on stay, 2 on exit. A listener assigns
 * colCallback or triCallback, and while either is null the matching events are dropped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ElementControler : MonoBehaviour
{
    #region public variable
    public int id = 0;
    /// <summary>
    /// Receives the phase code and the Collision2D. Plain assignment replaces any earlier listener,
    /// while += chains another one.
    /// </summary>
    public Action<int, Collision2D> colCallback;
    public Action<int, Collider2D> triCallback;
    #endregion

    #region override method
    public void Awake()
    {
        
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if(colCallback != null)
        {
            colCallback(2, collision);
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (colCallback != null)
        {
            colCallback(1, collision);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (colCallback != null)
        {
            colCallback(0, collision);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (triCallback != null)
        {
            triCallback(0, collision);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (triCallback != null)
        {
            triCallback(2, collision);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (triCallback != null)
        {
            triCallback(1, collision);
        }
    }
    #endregion

}
