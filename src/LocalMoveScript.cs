/*
 * Sets a RectTransform's local x by interpolating between the start and destination x, keeping y
 * and z.
 */
using UnityEngine;

public class LocalMoveScript : MonoBehaviour {

    public Transform destination;
    public RectTransform _smoothMOve;
    public Transform start;

    public void move (float value)
    {
        // For example, with start 100, destination 300 and value 0.25, x is 150. Values outside
        // 0–1 go beyond the ends.
        float _value = (destination.localPosition.x - start.localPosition.x) * value + start.localPosition.x;

        _smoothMOve.localPosition = new Vector3(_value, _smoothMOve.localPosition.y, _smoothMOve.localPosition.z);
        
    }
}
