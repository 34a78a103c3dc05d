 /*
  * Lets a UI element be dragged by one pointer at a time, shifted by _Offset while held and kept
  * with all four corners inside screenRect. On release it either glides back to where it was at
  * Start or drops the offset where it was let go.
  */
 using UnityEngine;
 using UnityEngine.EventSystems;
 
 public class SimpleDragScript : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerEnterHandler, IPointerUpHandler, IDropHandler {
    
    public bool ReturnToOrigin = false;
    private Vector3 _startPosition;
    private Vector3 lastPosition;
    private bool moveBackToOrigin = false;
    private Vector3 _positionToMove;
    private UnityEngine.UI.Image img;
    private bool _drag;
    public float speed = 1;
    [SerializeField] 
    private Rect screenRect = new Rect(0, 0, Screen.width, Screen.height);

	private int _pointerId = -1;

	public Vector3 _Offset = Vector3.zero;

    void Start(){
        _startPosition = transform.position;
    }

    void Update(){
        // Lerp covers a share of the remaining gap each frame and never lands exactly, but Vector3
        // inequality is approximate, so the flag clears once the item is close enough.
        if(transform.position != _startPosition && moveBackToOrigin == true){            
            transform.position = Vector3.Lerp(transform.position, _startPosition, speed * Time.deltaTime);
        } else{
            moveBackToOrigin = false;
        }

    }

    public void OnPointerDown(PointerEventData eventData){
		transform.position = transform.position + _Offset;
		lastPosition = transform.position;
		_drag = true;	
        moveBackToOrigin = false;
		// Storing the pointer id makes OnDrag ignore any other finger until OnPointerUp resets it
		// to -1.
		_pointerId = eventData.pointerId;
     }

    public void OnDrag(PointerEventData eventData){
		if (_pointerId == eventData.pointerId) {		
			DragWithOffset2 (eventData);
		}
    }

	void DragWithOffset(PointerEventData eventData){
		var tempPos = new Vector3(eventData.position.x, eventData.position.y, 0);
		transform.position = tempPos + _Offset;
	}
    
    void DragWithOffset2(PointerEventData eventData){
		if (!_drag) {
			return;
		}
		Vector3 tempPos = new Vector3 (eventData.position.x, eventData.position.y, 0);

		tempPos = tempPos + _Offset;

		transform.position = tempPos;

		Vector3[] v = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(v);

		bool cornerOutsideScreen = false;

		foreach (Vector3 corner in v) {
			if (!screenRect.Contains (corner))
			{
				cornerOutsideScreen = true;
				break;
			}
		}

		// Undoes the move if any corner left screenRect, back to the last position inside it (at
		// first, where the item was pressed).
		if (cornerOutsideScreen) {
			transform.position = lastPosition;
		}

		lastPosition = transform.position;
					
    }

    public void OnPointerEnter(PointerEventData eventData){ }
     
    public void OnPointerUp(PointerEventData eventData){
        // Gliding home needs no offset removal, since _startPosition was captured before any
        // offset was added.
        if(ReturnToOrigin == true){
            moveBackToOrigin = true;
        } 
		else {
			transform.position = transform.position - _Offset;
		}
		_pointerId = -1;
		_drag = false;

    }

    public void OnDrop(PointerEventData eventData){
    }
 
 }
