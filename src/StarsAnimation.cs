/*
 * Spawns stars around a start point, one every 0.2 seconds and each fainter than the last. Each
 * star is sent to an end point by a SmoothMove that destroys it on arrival.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using UnityEngine.UI;


public class StarsAnimation : MonoBehaviour {

	public RectTransform _StartPoint;
	public RectTransform _EndPoint;
	public GameObject _StarPrefab;
	public Vector3 _StartPositionDelta;

	public int _StarsCount = 5;
	float _delay;
	float colorVal = 1;

	public void StartAnimation () {
		_delay = 0;
		colorVal = 1;
		for (int i = 0; i < _StarsCount; i++) {
			// StartCoroutine runs the coroutine up to its first yield at once, so each call reads
			// _delay before the increment: for five stars the waits are 0, 0.2, 0.4, 0.6 and 0.8
			// seconds.
			StartCoroutine(InstantiateStarsAtRandomPositions());
			_delay+= 0.2f;
		}
	}

	IEnumerator InstantiateStarsAtRandomPositions(){
		yield	return new WaitForSeconds (_delay);
		RectTransform pos = _StartPoint;
		// Each star is placed around the start point, which itself stays where it is.
		Vector3 starPosition = RandomPositionAccordingToDelta (pos.position);
		GameObject  _star = (GameObject)Instantiate (_StarPrefab, starPosition, pos.rotation);
		_star.transform.parent = transform;
		ElasticMove (_star);
	}

	Vector3 RandomPositionAccordingToDelta(Vector3 m_pos){
		return new Vector3 (Random.Range (m_pos.x - _StartPositionDelta.x, m_pos.x + _StartPositionDelta.x),
		                    Random.Range (m_pos.y - _StartPositionDelta.y, m_pos.y + _StartPositionDelta.y),
		                    Random.Range (m_pos.z - _StartPositionDelta.z, m_pos.z + _StartPositionDelta.z));
	}

	// Update is called once per frame
	void Update () {
	}

	void ElasticMove(GameObject m_object){

		SmoothMove _SMG = m_object.AddComponent <SmoothMove>();
		_SMG.speed = 4;
		// This is set before SmoothMove.Start runs, so that Start keeps the end point instead of
		// turning it into an offset.
		_SMG.CoinAnimation =true;
		_SMG.StartMove (_EndPoint.localPosition);
		_SMG.DestroyOnDestination= true;
		// Alpha drops by 0.15 per star: 0.85, 0.7, 0.55, 0.4 and 0.25 for five stars.
		colorVal-=0.15f;
		Image _image = _SMG.GetComponent<Image> ();
		_image.color = new Color (_image.color.r, _image.color.g, _image.color.b, colorVal);
	
	}
}
