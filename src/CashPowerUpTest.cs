/*
 * Exposes two GameObject fields for the Inspector and runs no logic.
 */
using UnityEngine;

public class CashPowerUpTest : MonoBehaviour 
{
	public GameObject ObjectToMove;
	public GameObject cashPos1;
	
	void Start () 
	{
		
	}
}
