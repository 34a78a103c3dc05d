using UnityEngine;

public class DragObject : MonoBehaviour
{

    Vector3 startPos;
    public Transform pickedObject;
    private float maxPickingDistance = 10000.0f;

    void Start()
    {

    }

    void Update()
    {

        // All touches share one pickedObject, so a touch that begins later replaces the object
        // being dragged.
        foreach (Touch touch in Input.touches)
        {
            // construct a plane at the origin with the normal pointing upwards 
            Plane plane = new Plane(Vector3.up, Vector3.zero);
            // get the ray relative to the touch 
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            // start dragging if touch phase has begun 
            if (touch.phase == TouchPhase.Began)
            {
                RaycastHit hit = new RaycastHit();
                // This is a 3D raycast, so only objects with 3D colliders within 10000 units can
                // be picked.
                if (Physics.Raycast(ray, out hit, maxPickingDistance))
                {
                    pickedObject = hit.transform;
                    startPos = touch.position;
                }
                else
                {
                    pickedObject = null;
                }
            }

            // drag object
            if (touch.phase == TouchPhase.Moved)
            {
                if (pickedObject != null)
                {
                    float pos = 0.0f;
                    if (plane.Raycast(ray, out pos))
                    {
                        pickedObject.transform.position = ray.GetPoint(pos);
                    }
                }
            }

            // cancel draging
            if (touch.phase == TouchPhase.Ended)
            {
                pickedObject = null;
            }
        }
    }
}
