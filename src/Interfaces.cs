/*
 * Contracts used by AppFacade and SDKManager: commands and views both receive an IMessage, which
 * is a name with a changeable body, and ISDK is the set of calls made on each SDK.
 */
using UnityEngine;

public interface IManager
{
}

public interface IView
{
    void OnMessage(IMessage message);
}

public interface ICommand
{
    void Execute(IMessage message);
}

public interface IMessage
{
    string Name { get; }
    object Body { get; set; }
}

/// <summary>
/// One SDK behind SDKManager; ToName is its registry key.
/// </summary>
public interface ISDK
{
    void Init(MonoBehaviour mono);
    void Start();
    void Call(string event_, params object[] arg);
    void Back(string event_, params object[] arg);
    void OnApplicationPause(bool pause);
    void Close();
    void ToInstane(ISDK i);
    string ToName();
}
