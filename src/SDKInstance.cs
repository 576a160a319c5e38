/*
 * Registry of ISDK integrations keyed by the name each returns from ToName. Add creates, stores
 * and initialises one, and Get, ToArray and Excute read or walk the stored set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKInstance 
{
    Dictionary<string, ISDK> _list = null;
    public SDKInstance()
    {
        _list = new Dictionary<string, ISDK>();
    }

    public void Add<T>(MonoBehaviour mono) where T : ISDK
    {
        T i = Activator.CreateInstance<T>();
        // With a duplicate name the new object is not stored, yet it still gets ToInstane and
        // Init, and Get keeps returning the first one.
        if(!_list.ContainsKey( i.ToName()))
        {
            _list.Add(i.ToName(), i);
        }
        i.ToInstane(i);
        i.Init(mono);
    }

    public ISDK Get(string name)
    {
        if(_list.ContainsKey(name))
        {
            return _list[name];
        }
        return null;
    }

    public ISDK[] ToArray()
    {
        List < ISDK> arr =  new List<ISDK>();
        foreach (string key in _list.Keys)
        {
            arr.Add(_list[key]);
        }
        return arr.ToArray();
    }

    /// <summary>
    /// func must not add or remove entries, because changing a Dictionary while enumerating its
    /// keys throws.
    /// </summary>
    public void Excute(Action<ISDK> func)
    {
        foreach (string key in _list.Keys)
        {
            func(_list[key]);
        }
    }

    public void Clear()
    {
        _list.Clear();
    }

}
