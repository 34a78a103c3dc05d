/*
 * Waits the given seconds in a coroutine, then hides the note's Image and its first child's Text
 * while leaving the object itself active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CashPowerUpHandler : MonoBehaviour 
{
	public void DisableNoteAfterAnimation(float m_animationTime)
	{
		StartCoroutine(DestroyCurrentNote(m_animationTime));
	}

	IEnumerator DestroyCurrentNote(float m_delay)
	{
		yield return new WaitForSeconds(m_delay);
		gameObject.GetComponent<Image>().enabled = false;
		gameObject.transform.GetChild(0).GetComponent<Text>().enabled = false;
	}
}
