/*
 * Drags an object with the pointer, then tweens it back to where the drag began over 0.8 seconds
 * with iTween. Starting a drag hides the hand pointer and stores this object in a static field
 * that other code can read.
 */
using UnityEngine;

using UnityEngine.EventSystems;
public class NewDragDrop : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{

    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;
    GameObject objectBeingDragged;

    public GameObject handpointer;
    Transform startTranslate;
    Transform endTranslate;

    bool isItemDragible = true;


    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isItemDragible)
        {
            handpointer.SetActive(false);
            itemBeingDragged = gameObject;
            // Picked up again while sliding back: the slide stops and the start stays the first one.
            if (GetComponent<iTween>() == null)
                startPosition = transform.position;
            // Stopping any running tween keeps a return slide from pulling against the new drag.
            iTween.Stop(gameObject);
            startParent = transform.parent;
        }



    }
    #endregion

    #region IDragHandler implementation
    public void OnDrag(PointerEventData eventData)
    {
        if (isItemDragible)
        {
            // The object follows Input.mousePosition in screen pixels, not eventData.position.
            transform.position = Input.mousePosition;
        }

    }


    #endregion

    #region IEndDragHandler implementation
    public void OnEndDrag(PointerEventData eventData)
    {
        if (isItemDragible)
        {
            iTween.MoveTo(transform.gameObject, startPosition, 0.8f);

        }
    }


    #endregion



}
