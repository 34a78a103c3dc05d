/*
 * Declares a component with no fields; its Start does nothing.
 */
using UnityEngine;

public class CashReceiver : MonoBehaviour 
{
	void Start () 
	{
		
	}
}
