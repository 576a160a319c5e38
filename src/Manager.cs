/*
 * Subclasses Base and implements IManager, but the constructor and the Start and Update hooks are
 * empty, so it adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 用来管理Model-View
 */
public class Manager : Base, IManager
{
    #region constructor
    public Manager()
    {

    }
    #endregion

    #region MonoBehaviour method
    private void Start()
    {

    }

    private void Update()
    {

    }
    #endregion

    #region public method

    #endregion
    
    #region private method

    #endregion
}
