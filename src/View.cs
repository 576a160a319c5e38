/*
 * Subclasses Base and implements IView with an empty virtual OnMessage for subclasses to override.
 */
using UnityEngine;
using UnityEngine.UI;

public class View : Base, IView
{
    #region constructor
    public View()
    {

    }
    #endregion
    #region View method

    public virtual void OnMessage(IMessage message)
    {
    }
    #endregion
}
