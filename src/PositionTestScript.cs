/*
 * Copies this object's Transform and RectTransform position and rotation into serialized fields
 * every frame, so they can be watched in the Inspector.
 */
using UnityEngine;

public class PositionTestScript : MonoBehaviour
{
    [SerializeField] private Vector3 Position;
    [SerializeField] private Vector3 LocalPosition;
    [SerializeField] private Vector3 RectTransformAnchoredPosition;
    [SerializeField] private Vector3 RectTransformAnchoredPosition3D;
    [SerializeField] private Quaternion Rotation;
    [SerializeField] private Quaternion LocalRotation;
    [SerializeField] private Quaternion RectTransformRotation;
    [SerializeField] private Quaternion RectTransformLocalRotation;

    private RectTransform _RectTransform;

    void Start()
    {
        // A RectTransform must be on this object; without one, Update fails on the first frame.
        _RectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        Position = transform.position;
        LocalPosition = transform.localPosition;
        // anchoredPosition is a Vector2, so z is stored as 0 in this Vector3 field.
        RectTransformAnchoredPosition = _RectTransform.anchoredPosition;
        RectTransformAnchoredPosition3D = _RectTransform.anchoredPosition3D;
        Rotation = transform.rotation;
        LocalRotation = transform.localRotation;
        RectTransformRotation = _RectTransform.rotation;
        RectTransformLocalRotation = _RectTransform.localRotation;
    }
}
