/*
 * Copies text to and reads text from the system clipboard, choosing a branch by platform. On
 * Android it calls methods on the current Unity activity, on iPhone it does nothing or returns an
 * empty string, and elsewhere it uses GUIUtility.systemCopyBuffer. Exceptions are swallowed, so
 * callers never see a failure. A separate check tests whether every character of a string appears
 * in a fixed character set.
 */
using UnityEngine;
using System;
public class ClipBoard : MonoBehaviour
{
    public static bool isBase64(string str)
    {
        string base64Str = @"sY+N7PTnwM6bfAg4eaxkzCdhvJlUXZQSF82mDpK5WL/uEo31c0jiRtIHyqBOVGr9=";

        Debug.Log(str);

        // Returns false at the first character not found in the set, so an empty or fully matching
        // string yields true.
        for (int i = 0; i < str.Length; i++)
        {
            string subStr = str[i].ToString();

            if(!base64Str.Contains(subStr))
            {
                return false;
            }
        }

        return true;
    }
    public static void CopyToClipboard(string input)
    {

        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // The activity must define TextToClipboard taking one string; otherwise
                        // the call throws and the exception is swallowed.
                        unityActivity.Call("TextToClipboard", input);
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
            else
            {
                GUIUtility.systemCopyBuffer = input;
            }
        }
        catch
        {
        }
    }

    public static string ReadToClipborad()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {

                using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        return  unityActivity.Call<string>("GetText");
                    }
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return string.Empty;
            }
            else
            {
                return GUIUtility.systemCopyBuffer;
            }
        }
        catch
        {
            // Any failure, such as a missing GetText method, is reported as an empty string.
            return string.Empty;
        }
    }
}
