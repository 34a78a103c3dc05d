/*
 * Lets a single pointer drag a UI element. Pressing shifts the element by _Offset and records the
 * pointer id. Drags from that pointer map the screen point into the parent's local space and place
 * the element there plus the offset. Releasing either sets a glide back or removes the offset.
 * While the glide is set, Update lerps toward the start position or _CustomStartPosition each
 * frame. A _pointerId of -1 means no pointer holds the element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IEventSystemItemDrag : MonoBehaviour, IDragHandler, IPointerEnterHandler, IPointerUpHandler, IPointerDownHandler, IDropHandler
{

    private Vector3 _startPosition;

    /// <summary>
    /// Start assigns this once the Screen size is available.
    /// </summary>
    private Rect screenRect;
    public bool ReturnToOrigin;
    public float MoveBackSpeed = 1.0f;
    public RectTransform _CustomStartPosition;
    private int _pointerId = -1;
    public Vector3 _Offset = Vector3.zero;
    void Start()
    {
        // The start is recorded in the parent's local space, the same space the drag and the glide
        // back use.
        _startPosition = transform.localPosition;
        screenRect = new Rect(0f, 0f, Screen.width, Screen.height);
        _rectTransform = GetComponent<RectTransform>();
    }
    void Update()
    {
        // Each frame covers MoveBackSpeed × deltaTime of the remaining gap. For example, at speed
        // 1 and 60 fps that is about 1/60. The glide ends only when the position equals
        // _startPosition exactly. Lerping through Vector2 sets z to 0.
        if (transform.localPosition != _startPosition && moveBackToOrigin)
        {
            if (_CustomStartPosition != null)
            {
                transform.localPosition = Vector2.Lerp(transform.localPosition, _CustomStartPosition.localPosition, MoveBackSpeed * Time.deltaTime);
            }
            else
            {
             
                transform.localPosition = Vector2.Lerp(transform.localPosition, _startPosition, MoveBackSpeed * Time.deltaTime);
            }
          
        }
        else
        {
            moveBackToOrigin = false;
        }


    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // A second finger does not take an item that is already held.
        if (_pointerId != -1)
            return;
        // The offset added here is removed on release when ReturnToOrigin is off, so the press and
        // release together leave no net shift.
        transform.localPosition = transform.localPosition + _Offset;
        _drag = true;
      
        // if the object is currently moving back to it's origin, stop it.
        moveBackToOrigin = false;
        _pointerId = eventData.pointerId;


    }

    void ResetDrag()
    {
        _drag = false;
    }



    /// <summary>
    /// Drags from any pointer other than the one that pressed are ignored.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (_pointerId == eventData.pointerId)
        {        
            DragWithOffset2(eventData);
        }
        return;
    }

    void DragWithOffset(PointerEventData eventData)
    {
        Vector3 destination = new Vector3(eventData.position.x, eventData.position.y, 0f);
        transform.localPosition = destination + _Offset;
    }
    bool _drag = false;

    RectTransform _rectTransform;
    void DragWithOffset2(PointerEventData eventData)
    {
        if(!_drag)
            return;

        Vector2 localPoint;
        // The point is mapped into the parent rectangle using the press camera. If the mapping
        // fails, the element stays where it is.
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out localPoint))
        {
            return;
        }

        Vector3 destination = new Vector3(localPoint.x, localPoint.y, 0f);

        destination += _Offset;
        _rectTransform.localPosition = destination;


        Vector3[] objectCorners = new Vector3[4];
        GetComponent<RectTransform>().GetWorldCorners(objectCorners);
        bool isObjectOutOfArea = false;

        if (isObjectOutOfArea)
        {
            transform.localPosition = lastPosition;
        }
        lastPosition = transform.localPosition;

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    private bool moveBackToOrigin;
    public void OnPointerUp(PointerEventData eventData)
    {
        // Only the finger that holds the item lets it go.
        if (eventData.pointerId != _pointerId)
            return;

        if (ReturnToOrigin)
        {
            moveBackToOrigin = true;
        }
        else
        {
            transform.localPosition = transform.localPosition - _Offset;
        }
        // Clearing the id lets the next press take the element.
        _pointerId = -1;
        _drag = false;
    }

    public void OnDrop(PointerEventData eventData)
    {
    }

    Vector3 lastPosition;
    Vector3 _positionToMove;
}
