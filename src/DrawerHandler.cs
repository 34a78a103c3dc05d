/*
 * Turns the cash pieces in a drawer into draggable objects and switches their dragging on and off.
 * The drawer's children are groups, and each group's children are the pieces. The three Activate
 * methods add a frozen, kinematic Rigidbody2D and a DragAndDrop component to pieces in every
 * group, in one named group, or in the "Dollar1" and "Cent50" groups. They skip components already
 * present, so repeated calls add nothing. DeactivateCash and ActiveDragAndDrop only toggle
 * DragAndDrop components that already exist. DrawerPlaced re-enables them and points the hand
 * indicator from the first note to its matching drawer slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawerHandler : MonoBehaviour {

    /// <summary>
    /// Set in Start, so it is still null for any caller that runs before this object's Start.
    /// </summary>
    public static DrawerHandler Instance { get; private set; }
    public bool drawerIsPlaced;
    public GameObject _tutorialCasgRcvDest;
    void Start()
    {
        Instance = this;
    }
	
	public void ActivateCash()
    {
        for (int i = 0; i < transform.childCount ; i++)
        {
            Transform child = transform.GetChild(i);

            for (int j = 0; j < child.childCount; j++)
            {
                Transform cash = child.GetChild(j);
                if (cash.gameObject.GetComponent<Rigidbody2D>() == null)
                {
                    cash.gameObject.AddComponent<Rigidbody2D>();
                    // All positions and rotation are frozen and the body is kinematic, so gravity
                    // and collisions never move the piece.
                    cash.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
                    cash.gameObject.GetComponent<Rigidbody2D>().isKinematic = true; 
                }
                if (cash.gameObject.GetComponent<DragAndDrop>() == null)
                {
                    cash.gameObject.AddComponent<DragAndDrop>(); 
                }
            }
        }
        
    }

    public void ActivateNote(string note)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            // Matches the group name exactly; a name with no matching child group changes nothing.
            if (child.name == note)
            {
                for (int j = 0; j < child.childCount; j++)
                {
                    Transform cash = child.GetChild(j);
                    if (cash.gameObject.GetComponent<Rigidbody2D>() == null)
                    {
                        cash.gameObject.AddComponent<Rigidbody2D>();
                        cash.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
                        cash.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    }
                    if (cash.gameObject.GetComponent<DragAndDrop>() == null)
                    {
                        cash.gameObject.AddComponent<DragAndDrop>();
                    }
                }
            }
        }

    }

    public void ActivateCashForTutorial()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.name=="Dollar1" || child.name =="Cent50")
            {
                for (int j = 0; j < child.childCount; j++)
                {
                    Transform cash = child.GetChild(j);
                    if (cash.gameObject.GetComponent<Rigidbody2D>() == null)
                    {
                        cash.gameObject.AddComponent<Rigidbody2D>();
                        cash.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
                        cash.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                    }
                    if (cash.gameObject.GetComponent<DragAndDrop>() == null)
                    {
                        cash.gameObject.AddComponent<DragAndDrop>();
                    }
                }
            }
        }
        
    }
    public void DeactivateCash()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            for (int j = 0; j < child.childCount; j++)
            {
                Transform cash = child.GetChild(j);
                // Pieces that no Activate method has reached have no DragAndDrop and are skipped.
                // Calling this before activation therefore has no effect on them.
                if (cash.gameObject.GetComponent<DragAndDrop>())
                {
                    cash.gameObject.GetComponent<DragAndDrop>().enabled = false;
                }
            }
        }
        
    }
    public void ActiveDragAndDrop()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            for (int j = 0; j < child.childCount; j++)
            {
                Transform cash = child.GetChild(j);
                if (cash.gameObject.GetComponent<DragAndDrop>())
                {
                    // Only re-enables; pieces without the component stay inert until an Activate
                    // method adds it.
                    cash.gameObject.GetComponent<DragAndDrop>().enabled = true;
                }
            }
        }
    }
    public void DrawerPlaced()
    {
        // The change taken last time was left disabled by DeactivateCash; this sale may use it.
        ActiveDragAndDrop();
        CashManager.Instance.ShowAutoCollectPowerUpTutoriL();
        GamePlayHeader.Instance.shouldAllowAutoCollect = true;
        // An object named "Denom1" must exist, and its "Text" child must hold an integer;
        // otherwise Find returns null or int.Parse throws. For example, the text "5" selects the
        // slot object "POSDollar-5".
        GameObject note = GameObject.Find("Denom1");
        Transform text = note.transform.FindChild("Text");
        int value = int.Parse(text.GetComponent<Text>().text);
        Vector3 posNote = note.transform.position;        
        Vector3 posDesDrawer = GameObject.Find("POSDollar-" + value).transform.position;
        // Stops any running tween on the hand pointer before moving it to the note, so an earlier
        // animation does not keep moving it.
        iTween.Stop(GamePlay.Instance.handPointer);
        GamePlay.Instance.handPointer.transform.position = posNote;   
        drawerIsPlaced = true;        
        // While the auto-collect overlay is shown, the hand is only placed on the note, and the
        // indicator toward the drawer slot is not started.
        if (!GamePlayHeader.Instance.semiTransparentBgAutoCollect.activeInHierarchy)
        {
            GamePlay.Instance.ShowHandIndicator(posNote, posDesDrawer);
        }
    }
}
