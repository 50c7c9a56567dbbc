using UnityEngine;
using System;

public static class GencyManager
{
	public static string GetAID()
	{
        string aid = null;
        #if UNITY_EDITOR
        #elif UNITY_ANDROID
			aid = getAID();
        #elif UNITY_IOS
        #endif

        return aid;
	}	
	
	public static void RegisterPUSH()
	{
        #if UNITY_EDITOR
        #elif UNITY_ANDROID
#elif UNITY_IOS
        #endif

    }	
		
		
	
	#region Android方法
	
	/*****
	 * アンドロイドのほうほう
	 *****/
	static string getAID()
	{
   		//認証ID取得
		string auuid = null;
		using (AndroidJavaClass cls_Gency = new AndroidJavaClass ("com.gency.aid.GencyAID"))
		using (AndroidJavaObject contextObj = getContext())
        {
			auuid = cls_Gency.CallStatic <string> ("getGencyAID", new object[] {contextObj});
        }
		// Gency PUSHの呼び出し
		using (AndroidJavaClass cls_Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using AndroidJavaObject currentActivity = cls_Unity.GetStatic <AndroidJavaObject> ("currentActivity");
			
			currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				using (AndroidJavaClass cls = new AndroidJavaClass("com.gency.gcm.GencyGCMUtilities"))
				using (AndroidJavaObject obj = new AndroidJavaObject ("com.gency.gcm.GencyGCMTokenRegisterManager", auuid, auuid, auuid, false))
					using (AndroidJavaObject contextObj = getContext ())
					cls.CallStatic("runGCM", contextObj, obj);
				
				return;				
	        }));
		}
		/*************
		 * ps:この方法はJavaのTOKは返却しない
		 ************/
		
		return auuid;
	}


	
	static void runGCM()
	{
        
    }
	

	static AndroidJavaObject getContext ()
	{	
		AndroidJavaObject context;
		{
			using (AndroidJavaClass cls_Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			context =cls_Unity.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		return context;
	}
	
	static void runOnUIThread(Action action)
	{
		using (AndroidJavaClass cls_Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject currentActivity = cls_Unity.GetStatic<AndroidJavaObject> ("currentActivity"))
				currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(action));

	}
	
	#endregion
}
