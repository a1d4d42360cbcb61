/*
 * Checks an Android runtime permission through ContextCompat and shows a native dialog with a
 * localized storage error. getPermission caches the error text from the scene's localizeManager
 * before it queries the platform. showWritePermissionError shows that cached text, with a button
 * label taken from the Purchaser component.
 */
using UnityEngine;

public class permissionChecker : MonoBehaviour {

	static System.Action<string> cc;

	/// <summary>
	/// Until getPermission runs, this holds the text ID itself, not its translation.
	/// </summary>
	string writePermissionError = "STR_ANDROID_STORAGE_ERROR";

	//Android用パーミッション照会関数
	public bool getPermission(string permission)
	{
		localizeManager lm = GameObject.Find ("localizeManager").GetComponent<localizeManager> ();
		// The dialog shows this stored text, so call this before showWritePermissionError.
		writePermissionError = lm.GetString ("STR_ANDROID_STORAGE_ERROR");

		Debug.Log("CheckPermission...");
		using (var UnityPlayerClazz = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (var currentActivity = UnityPlayerClazz.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				using (var ContextCompatClazz = new AndroidJavaClass("android.support.v4.content.ContextCompat"))
				{
					Debug.Log("CheckPermission...1");
					//パーミッション照会　戻り値 0:許可 -1:許可無し
					var result = ContextCompatClazz.CallStatic<int>("checkSelfPermission", currentActivity, permission);
					// Any result other than 0 falls through and returns false.
					if (result == 0)
					{
						Debug.Log("CheckPermission...true");
						return true;
					}
				}
			}
		}
		Debug.Log("CheckPermission...false");

		return false;
	}

	public void showWritePermissionError()
	{
		//Storegによって使うモーダル表示を変えたかったので、下記使用。
		string buttonText = GameObject.Find ("IAPManager").GetComponent<Purchaser> ().okButtonText;

		// The empty callback means closing the dialog triggers nothing further.
		NativeDialogs.Instance.ShowMessageBox (
			string.Empty, 
			writePermissionError, 
			new string[] {buttonText}, 
			false, 
			(string button) => {

			}
		);

	}
}
