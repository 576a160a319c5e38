/*
 * Implements ICommand with an empty virtual Execute, so subclasses override it to act on a
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerCommand : ICommand
{
    #region constructor
    public ControllerCommand()
    {
    }
    #endregion

    #region public method
    public virtual void Execute(IMessage message)
    {
        
    }
    #endregion
    
    #region private method
    #endregion
}
