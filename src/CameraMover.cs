/*
 * Scrolls the camera horizontally. Dragging with the pointer moves it by the pointer's x change;
 * otherwise, after ObjectClicked, it eases toward this object's parent. The camera's local x stays
 * clamped between its start position and maxObject's position.
 */
using UnityEngine;

public class CameraMover: MonoBehaviour 
{
	public static CameraMover Instance
	{
		get; private set;
	}

	public Transform background;
	public Transform targetCamera;

	Vector3 previousPosition;

	public GameObject rewardedvideodlg;
	bool isScrolling;

	int scrollDirection;
	public float minX;
	public float maxX;
	float startTime;
	public Transform maxObject;
	public float difference;
	public bool isScrollingEnabled = true;

	void Start()
	{
		Instance = this;
		rewardedvideodlg.SetActive (false);
		// Aligns the background with the left screen edge in world space.
		background.position = new Vector3 (Camera.main.ScreenToWorldPoint (new Vector3 (0, 0)).x,background.position.y,background.position.z);
        
		// The range is read before the camera moves, so the start position becomes minX and the
		// camera then opens at maxObject.
		minX = Camera.main.transform.localPosition.x;
		maxX = maxObject.localPosition.x;
		Camera.main.transform.localPosition = new Vector3 (maxObject.position.x, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
    }

	public void EnableScrolling()
	{
		isScrollingEnabled = true;
	}

	public void DisableScrolling()
	{
		isScrolling = false;
		isScrollingEnabled = false;
	}

	public void ObjectClicked(Transform clickedObject)
	{
		if (clickedObject.position.x < transform.parent.position.x) {
			scrollDirection = -1;
		} else {
			scrollDirection = 1;
		}

		startTime = Time.time; 
	}

	void Update () 
	{
		if (isScrollingEnabled) {
			if (Input.GetMouseButtonDown (0)) {
				previousPosition = Input.mousePosition;
			} 

			if (Input.GetMouseButton (0)) {
				// Here previousPosition holds the frame's pointer delta, and after the move it
				// holds the pointer position again; dragging right moves the camera left.
				previousPosition = Input.mousePosition - previousPosition;

				if ((int)previousPosition.x != 0) {
					// Once a drag changes x, isScrolling stays true until DisableScrolling, and
					// this blocks the easing below.
					isScrolling = true;
				}

				var newPosition = targetCamera.localPosition.x - previousPosition.x;
				newPosition = Mathf.Clamp(newPosition, minX, maxX);
				targetCamera.localPosition = new Vector3 (newPosition, targetCamera.localPosition.y, targetCamera.localPosition.z);
				previousPosition = Input.mousePosition;
			}
		}

		if (!isScrolling) {
			if (transform.parent.position.x != targetCamera.position.x) {
				// The blend factor grows by 0.1 per second since ObjectClicked, so it reaches the
				// target after 10 seconds.
				float currentPos = Mathf.Lerp(targetCamera.position.x, transform.parent.position.x, (Time.time - startTime) * 0.1f);
				targetCamera.position=new Vector3(currentPos,targetCamera.position.y, targetCamera.position.z);
			}
			targetCamera.localPosition = new Vector3 (Mathf.Clamp (targetCamera.localPosition.x, minX, maxX), targetCamera.localPosition.y, targetCamera.localPosition.z);
		}
	}
}
