/*
 * Lazily created singleton that forwards ad requests, by method name, to the Android plugin object
 * in LanletraPlugin.pluginObject. The two initializers and InitializeWithParams act only on
 * Android and only when the plugin object exists. The show, hide and stop calls check only that
 * the object is not null. InitializeWithParams first converts a C# dictionary into a Java HashMap
 * and then hands it over.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AdMob
{
	private static AdMob _instance;
	/// <summary>
	/// Creates the shared instance on the first call; later calls return the same object.
	/// </summary>
	public static AdMob Instance()
	{
		if (_instance == null)
		{
			_instance = new AdMob();
		}
		return _instance;
	}
	
	/// <summary>
	/// Reports whether Instance() has run, without creating the instance.
	/// </summary>
	public static bool hasInstance() 
	{
		return (_instance != null);
	}

	//For Native Code Start

public void InitializeFirebaseBannerAd(string bannerId, string appID, string gravity)
    {
        if (Application.platform == RuntimePlatform.Android && LanletraPlugin.pluginObject != null)
        {
            LanletraPlugin.pluginObject.Call("InitializeFirebaseBannerAd", bannerId, appID, gravity.ToString());
        }
    }


public void InitializeFirebaseInterstitialAd(string interstitialId, string appID)
    {
        if (Application.platform == RuntimePlatform.Android && LanletraPlugin.pluginObject != null)
        {
            LanletraPlugin.pluginObject.Call("InitializeFirebaseInterstitialAd", interstitialId, appID);
        }
    }
    public void InitializeWithParams(Dictionary<string, int> parameters)
    {
        // Builds a java.util.HashMap through raw JNI; this needs a JVM, so off Android or before the
        // plugin object exists nothing is sent.
        if (Application.platform != RuntimePlatform.Android || LanletraPlugin.pluginObject == null)
            return;
        using (AndroidJavaObject mapObject = new AndroidJavaObject("java.util.HashMap"))
        {
            // The put method ID is looked up once and reused for every entry, because every entry
            // goes into the same HashMap.
            IntPtr method_Put = AndroidJNIHelper.GetMethodID(mapObject.GetRawClass(), "put",
                                                                "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
            // One argument array is reused for every entry; CreateJNIArgArray turns its Java
            // objects into raw JNI references for each call.
            object[] args = new object[2];

            foreach (var pair in parameters)
            {
                using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", pair.Key))
                {
                    // Each key becomes a java.lang.String and each int becomes a boxed
                    // java.lang.Integer. Both are disposed after the put, while the map keeps its
                    // own references to them. An empty dictionary still sends an empty map.
                    using (AndroidJavaObject v = new AndroidJavaObject("java.lang.Integer", pair.Value))
                    {
                        args[0] = k;
                        args[1] = v;
                        Debug.Log("Inserting Key: " + k + " Value: " + v);
                        AndroidJNI.CallObjectMethod(mapObject.GetRawObject(), method_Put, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
            }
            Debug.Log("Sending call to method ()");
            LanletraPlugin.pluginObject.Call("ReceiveDictionary", mapObject);
        }
    }
    //For Native Code End

public void ShowInterstitialAd()
	{
		if (LanletraPlugin.pluginObject != null)
		{
			LanletraPlugin.pluginObject.Call("ShowAdMobInterstitialAd");
		}

		Debug.Log ("###  Showing Admob Interstitial ");
	}
	public  void ShowBannerAd()
	{
		if (LanletraPlugin.pluginObject != null)
		{
			LanletraPlugin.pluginObject.Call ("ShowAdmobBannerAd");
		}
	}
	public  void HideBannerAd()
	{
		if (LanletraPlugin.pluginObject != null)
		{
			LanletraPlugin.pluginObject.Call ("HideAdmobBannerAd");
		}
	}
	public  void StopAdMob()
	{
		if (LanletraPlugin.pluginObject != null)
		{
			LanletraPlugin.pluginObject.Call ("StopAds");
		}
	}

	/// <summary>
	/// Sends the same StopAds call as StopAdMob.
	/// </summary>
	public void RemoveAds()
    {
		if (LanletraPlugin.pluginObject != null)
		{
			LanletraPlugin.pluginObject.Call ("StopAds");
		}
	}
}
