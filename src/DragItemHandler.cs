/*
 * Lets a UI item be dragged onto a bag while the shared static flag allows it. Starting a drag
 * shows the bag, and moving makes the item follow the mouse. Releasing either snaps the item back
 * or, if it first collided with the object named "Bag", leaves it hidden there. That collision
 * sets the flag to undragible, so later drags do nothing until other code sets it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragItemHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public GameObject bag;    
    /// <summary>
    /// Static, so every instance shares it; it is set when a drag starts and cleared when it ends.
    /// </summary>
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;
    bool isItemCollided;
    public enum DragStatue { Dragible, Undragible };
    public static DragStatue dragStatueEnum = DragStatue.Undragible;
    void Start()
    {
        bag.SetActive(false);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (dragStatueEnum == DragStatue.Dragible)
        {
            itemBeingDragged = gameObject;
            startPosition = transform.position;
            startParent = transform.parent;
            // The same object comes back as the next item: this drag has not touched the bag yet.
            isItemCollided = false;
            bag.SetActive(true);
            bag.GetComponent<Animator>().Play("anim_show_bag");
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (dragStatueEnum == DragStatue.Dragible)
        {
            transform.position = Input.mousePosition;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (dragStatueEnum == DragStatue.Dragible)
        {
            itemBeingDragged = null;

            // The collision handler sets this before the drag ends, so an item dropped on the bag
            // is not sent back to its start.
            if (!isItemCollided)
            {
                transform.position = startPosition;
            }
            bag.GetComponent<Animator>().Play("anim_hide_bag");
        }

    }
    void OnCollisionEnter2D(Collision2D col)
    {      
        if (col.gameObject.name == "Bag")
        {            
            isItemCollided = true;
            transform.position = bag.transform.position;
            transform.gameObject.SetActive(false);
            dragStatueEnum = DragStatue.Undragible;
			bag.GetComponent<Animator> ().Play ("anim_item_filling");
            // The one-second delay lets the filling animation play before the bag hides and
            // ItemController and CustomerController are called.
            Invoke("HideBag", 1f);
        }
    }
    void HideBag()
    {
		bag.GetComponent<Animator> ().Play ("anim_hide_bag");
        ItemController.Instance.HideItem();
        CustomerController.Instance.ShowCustomerItem();          
    }
    
}
