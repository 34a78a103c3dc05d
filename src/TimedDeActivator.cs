/*
 * Hides its game object a set number of seconds after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedDeActivator : MonoBehaviour {

    public float _Delay;

    private void OnEnable()
    {
        // Re-enabling restarts the full delay, since deactivation stops the running coroutine.
        StartCoroutine(DeactivateAfterDelay(_Delay));
    }

    IEnumerator DeactivateAfterDelay(float m_delay)
    {
        yield return new WaitForSeconds(m_delay);
        gameObject.SetActive(false);
    }
}
