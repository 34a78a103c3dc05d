/*
 * Lets the mouse drag this object across the XY plane of the main camera's world space at Z 0. On
 * release it snaps the object to setPosOnUP, a position shared by every instance.
 */
using System;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    /// <summary>
    /// Static, so the snap target set once applies to all draggable objects.
    /// </summary>
    public static Vector2 setPosOnUP;
    private Vector3 screenPoint;
    private Vector3 offset;
    public static int z;
    private int counter = 0;

    bool once = false;

    void OnMouseDown()
    {
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
        transform.position = new Vector3(curPosition.x, curPosition.y, 0);
    }

    void OnMouseUp()
    {
        gameObject.transform.position = new Vector3(setPosOnUP.x, setPosOnUP.y, 0);
    }

    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;
}
