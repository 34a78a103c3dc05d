/*
 * Component whose only public method, TrollyReached, has an empty body.
 */
using UnityEngine;

public class TrollyHandler : MonoBehaviour {

	public void TrollyReached()
	{
	}
}
