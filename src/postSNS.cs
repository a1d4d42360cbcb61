/*
 * Shares a screenshot with one app on Android: TakeScreenShot saves screenshot.png, and each share
 * method passes a package name to Share, which builds a SEND intent for an image/png whose stream
 * is a file URI to that name under persistentDataPath, then starts it from the current Unity
 * activity. TakeScreenShot has to run first, and Unity writes the file at the end of the frame, so
 * a share in that same frame can find no file.
 */
using UnityEngine;

/// <summary>
/// Saves the screen and shares it with a service's app through an Android send intent.
/// </summary>
public class postSNS : MonoBehaviour
{
    const string fileName = "screenshot.png";

    public void TakeScreenShot()
    {
        Application.CaptureScreenshot(fileName);
    }

    public void Tweet()
    {
        Share("com.twitter.android");
    }

    public void LINE()
    {
        Share("jp.naver.line.android");
    }

    public void Facebook()
    {
        Share("com.facebook.katana");
    }

    public void Wechat()
    {
        Share("com.tencent.mm");
    }

    public void Weibo()
    {
        Share("com.sina.weibo");
    }

    public void Kakao()
    {
        Share("com.kakao.talk");
    }

    public void ExecURL2(string url)
    {
        // Opens the given URL as it is.
        Application.OpenURL(url);
    }

    //スクショをそのアプリに送る
    void Share(string packageName)
    {
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        using (var uriClass = new AndroidJavaClass("android.net.Uri"))
        using (var intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.SEND"))
        {
            AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + Application.persistentDataPath + "/" + fileName);
            // The Intent setters return the Intent, so they are called with that return type and
            // the result is dropped; setPackage limits the send to the one app.
            intent.Call<AndroidJavaObject>("setType", "image/png");
            intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", uri);
            intent.Call<AndroidJavaObject>("setPackage", packageName);
            currentActivity.Call("startActivity", intent);
        }
    }
}
