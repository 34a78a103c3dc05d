/*
 * Eases an object's local position toward a target each frame and stops within 0.1 units; it can
 * optionally destroy the object once it is within 10.
 */
using UnityEngine;

public class SmoothMove:MonoBehaviour{ 
	public Vector3 _destination ;
	public bool isActive;
	public bool DestroyOnDestination;
	public float speed = 0.1f;
	public bool CoinAnimation = false;

	// Use this for initialization
	void Start () {
		if (!CoinAnimation) {		
			// Unless CoinAnimation is set, the inspector value is an offset: from local (100, 0,
			// 0) with (30, 0, 0), the target becomes (70, 0, 0).
			_destination = (transform.localPosition - _destination);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( isActive){	   
			transform.localPosition = Vector3.Lerp(transform.localPosition, _destination, speed * Time.deltaTime);
			if(DestroyOnDestination){
				if(Vector3.Distance(transform.localPosition,_destination) < 10){				
					Destroy(gameObject);	
				}
			}
			if (Vector3.Distance (transform.localPosition, _destination) < .1f) {

				isActive = false;

			}
		}
		
	}

	public void StartMove(Vector3 m_Destination){	
		_destination = m_Destination;
		isActive = true;
	}


	public void Pause(){
		isActive = false;
	}

	public void Resume(){
		isActive = true;
	}

}
