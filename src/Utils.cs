/*
 * Static helpers that convert values laid out for a fixed reference resolution into values for the
 * current screen, plus back-key and network checks. getX, getY, percX and percY scale a value by
 * its share of a reference width or height. The remaining helpers multiply an x value by a fixed
 * ratio and by the screen's aspect ratio.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Utils {
    
	//returns screen width related to 960 as width
	public static float getX(float valX) {
		// Example: valX 480 on a 1920-pixel-wide screen gives perc 50 and returns 960.
		float perc = valX * 100 / 960; // percentage relative to 960 pixel screen
		return ((perc / 100) * Screen.width); // actual width
	}

    //returns screen height related to 640 as height
    public static float getY(float valY) {
		float perc = valY * 100 / 640; // percentage relative to 640 pixel screen
		return ((perc / 100) * Screen.height); // actual height
	}
			
	/// <summary>
	/// Instance method, unlike the rest, so it needs a Utils object; GetKeyDown is true only in the
	/// frame Escape goes down, and in Unity Escape is also the Android back button.
	/// </summary>
	public bool isBackKeyPressed() {
		return Input.GetKeyDown (KeyCode.Escape);
	}
	
    //returns screen width related to 800 as width
    public static float percX(float valX) {
        float perc = valX * 100 / 800;
        return ((perc / 100) * Screen.width);
    }

    //returns screen height related to 480 as height
    public static float percY(float valY) {
        float perc = valY * 100 / 480;
        return ((perc / 100) * Screen.height);
    }

    public static Vector3 getVector3(Vector3 vect) {
        vect.x = (vect.x * 480) / 800 * Screen.width / Screen.height;
        return vect;
    }

    public static void makeMultiresObject(Transform obj) {
        float newX = obj.localScale.x;
        // On a 960×640 screen the factor is 640/960 × 1.5 = 1, so scale and position are
        // unchanged; wider screens stretch both.
        newX = (newX * 640) / 960 * Screen.width / Screen.height;
        obj.localScale = new Vector3(newX, obj.localScale.y, obj.localScale.z);
        float posX = obj.localPosition.x;
        posX = (posX * 640) / 960 * Screen.width / Screen.height;
        obj.localPosition = new Vector3(posX, obj.localPosition.y, obj.localPosition.z);

    }

    public static float getMultiObjectX(Transform obj) {
        float newX = obj.localScale.x;
        // Likewise the factor is 1 on a 1024×600 screen.
        newX = (newX * 600) / 1024 * Screen.width / Screen.height;  //591
        return newX;
    }

    public static float getMultiObjectValueX(float oldObjectWidth_) {
        float newX = oldObjectWidth_;
        newX = (newX * 600) / 1024 * Screen.width / Screen.height; //591
        return newX;
    }

    public static float getMultiObjectY(Transform obj) {
        float newY = obj.localScale.y;
		newY = (newY * 960) / 640 * Screen.width / Screen.height;
        return newY;
    }    
    
    public static float getMultiObjPosX(float x) {
        float posX = x;
        posX = (posX * 600) / 1024 * Screen.width / Screen.height; //591
        return posX;
    }

    public static bool isInternetConnected(){
        if(Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork || 
           Application.internetReachability== NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;//connectedToInternet
        }else{
            return false;
        }
    }
}
