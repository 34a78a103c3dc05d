using UnityEngine;
using System;

/// <summary>
/// Raises SwipedRight or SwipedLeft when the first touch ends after a fast, long and
/// near-horizontal drag.
/// </summary>
public class SwipeGesture : MonoBehaviour {
	
	public event Action SwipedRight;
	public event Action SwipedLeft;
	
	public float SwipeSpeed = 800f;
	/// <summary>
	/// Compared against the absolute angle from the horizontal.
	/// </summary>
	public float MaxSwipeAngle = 10f;   //distance in degree for swipe to be consider straight
	public float MinSwiptDistance = 50f; //minimum distance for SWIPE

	Vector2 startPosition;
	float startTime;

	//Use this for initialization
	void Start () {
	
	}
	
	//Update is called once per frame
	void Update ()
	{
		if(Input.touchCount>0)
		{	
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Vector2 endPosition = Input.GetTouch (0).position;
					// startPosition comes from the Began check further down, which runs after this
					// block in the same frame.
					Vector2 delta = endPosition - startPosition;
					
					//pytagorean theorem to calculate distance by x and y
					float distance = Mathf.Sqrt(Mathf.Pow(delta.x, 2) + Mathf.Pow(delta.y, 2)); 
					
					//gives angle tha swipe was performed on
					float angle = Mathf.Atan(delta.y / delta.x)*Mathf.Rad2Deg;
					
					//how long swipe was performed
					float time = Time.time - startTime;
					
					//calculate how many pixels  per second moving
					float speed = distance / time;
					
					// A purely vertical drag has equal x values and fires neither event.
					if(startPosition.x<endPosition.x)
					{
						if(angle<0)
						{
							angle = angle * (-1);	
						}
						
						// All three limits must be passed: e.g. 200 pixels in 0.1 s gives 2000
						// px/s, above the 800 default.
						if(distance > MinSwiptDistance && angle<MaxSwipeAngle && speed > SwipeSpeed)
						{
							if (SwipedRight != null)
							{ // te call the event, someone must be listening to it
								SwipedRight(); 
							}
						}
					}
					if(startPosition.x>endPosition.x)
					{
						if(angle<0)
						{
							angle = angle * (-1);	
						}
						
						if(distance > MinSwiptDistance && angle<MaxSwipeAngle && speed > SwipeSpeed)
						{
							if (SwipedLeft != null)
							{
								SwipedLeft();
							}
						}
						
					}
				}
		}
		
		// Records the start of the touch; Ended is handled first, so a touch starting and ending
		// in one frame still uses the previous start.
		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
					startPosition = Input.GetTouch(0).position;
					startTime = Time.time;
					
			}
		}
	}
}
