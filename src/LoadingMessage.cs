/*
 * Pairs a loading message with a float value; the constructor sets both public fields.
 */
using UnityEngine;
using UnityEngine.UI;

using LuaFramework;
using LuaInterface;

public class LoadingMessage
{
    public LoadingMessage(string msg, float val)
    {
        message = msg;
        value = val;
    }

    public string message;
    public float value;
}
