/*
 * Runs a message bus keyed by name and a registry of manager components. A message sent by name
 * first creates a new instance of the command type registered under that name and runs it. The
 * same message then goes to every view registered for the name. StartUp uses this path to run
 * StartUpCommand. Managers are components added to one GameObject that survives scene loads, and
 * are looked up later by the string key given when they were added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Routes messages to commands and views, and keeps the managers on one GameObject.
/// </summary>
public class AppFacade
{
    #region private variable
    /// <summary>
    /// Created on the first read of Instance; after that the getter returns this same object.
    /// </summary>
    static AppFacade instance;
    /// <summary>
    /// Command types by message name; registering a name again replaces the earlier type.
    /// </summary>
    Dictionary<string, Type> commands = new Dictionary<string, Type>();
    /// <summary>
    /// Views by message name; a view registered twice for one name hears that message twice.
    /// </summary>
    Dictionary<string, List<IView>> views = new Dictionary<string, List<IView>>();
    Dictionary<string, object> managers = new Dictionary<string, object>();
    GameObject managerObject;
    #endregion

    #region public method
    public static AppFacade Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AppFacade();
            }
            return instance;
        }
    }

    public void StartUp()
    {
        RegisterCommand("StartUp", typeof(StartUpCommand));
        SendMessageCommand("StartUp");
    }

    public void RegisterCommand(string commandName, Type commandType)
    {
        commands[commandName] = commandType;
    }

    public void RegisterView(IView view, params string[] messageNames)
    {
        foreach (string name in messageNames)
        {
            if (!views.ContainsKey(name))
            {
                views[name] = new List<IView>();
            }
            views[name].Add(view);
        }
    }

    /// <summary>
    /// Runs a new instance of the command registered under the name, then tells each view
    /// registered for it.
    /// </summary>
    public void SendMessageCommand(string message, object body = null)
    {
        IMessage msg = new Message(message, body);
        Type commandType;
        // A name with no command and no views does nothing, and a name can have views without a
        // command.
        if (commands.TryGetValue(message, out commandType))
        {
            ((ICommand)Activator.CreateInstance(commandType)).Execute(msg);
        }
        List<IView> list;
        if (views.TryGetValue(message, out list))
        {
            // Loops over a copy, so a view that registers another view while handling the message
            // does not break the loop; a view added that way hears only later messages.
            foreach (IView view in list.ToArray())
            {
                view.OnMessage(msg);
            }
        }
    }

    /// <summary>
    /// Adds T to the GameObject "GameManager", which is kept across scenes.
    /// </summary>
    public T AddManager<T>(string typeName) where T : Component
    {
        if (managerObject == null)
        {
            managerObject = new GameObject("GameManager");
            GameObject.DontDestroyOnLoad(managerObject);
        }
        // Each call adds a new component, even for a key already used; the key then points at the
        // newest one.
        T manager = managerObject.AddComponent<T>();
        managers[typeName] = manager;
        return manager;
    }

    public T GetManager<T>(string typeName) where T : class
    {
        object manager;
        // Returns null both for an unknown key and for a manager that is not a T.
        if (!managers.TryGetValue(typeName, out manager))
        {
            return null;
        }
        return manager as T;
    }
    #endregion
}
