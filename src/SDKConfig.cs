/// <summary>
/// Holds public static, writable identifier strings for AdMob and Facebook.
/// </summary>
public class SDKConfig 
{
    public static string AdMob_Key = "YOUR_ADMOB_APP_ID";
    public static string FaceBook_Id = "YOUR_FACEBOOK_APP_ID";
}
