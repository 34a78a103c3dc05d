/*
 * A sprite button that reads touches on Android and iOS and the mouse on other platforms. It
 * raycasts from a camera and reacts only when the ray hits this object's own BoxCollider. A press
 * swaps to the pressed sprite and shrinks the button with an elastic iTween tween. A release
 * restores the sprite and scale, then raises TouchDown_Click_Event if the pointer still lies over
 * the same collider. Start can first rescale or reposition the button for the current screen's
 * aspect against a reference resolution. Only after that does it record the base scale that the
 * press and release tweens aim for.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DialogButton : MonoBehaviour {
    /// <summary>
    /// texture1 is the normal sprite and texture2 the pressed one; neither is applied unless
    /// hasTexture is set.
    /// </summary>
    public Sprite texture1;
    public Sprite texture2;
    /// <summary>
    /// Set when a press begins on this button and cleared on release; the moved or held step uses
    /// it to choose between the pressed and the normal scale.
    /// </summary>
    bool isTouchDown;
    public bool hasTexture;
    private bool disabled;
    SpriteRenderer render;
    public Camera cam;
    /// <summary>
    /// Holds this transform only while a press that started on this button is in progress; the
    /// click event also requires the release ray to hit this same transform.
    /// </summary>
    Transform selected = null;
    public int Tagging;
    /// <summary>
    /// Base scale taken in Start. A press tweens to px - offsetX and py - offsetY, and a release
    /// tweens back to px and py; with base 2 and the default offset 0.5, a press targets 1.5.
    /// </summary>
    float px, py;
    bool isActive = true;
    /// <summary>
    /// Sets the active.
    /// </summary>
    /// <param name="s">If set to <c>true</c> s.</param>
    public void SetActive(bool s)
    {
        // While false, Update ignores all input, so a press already in progress is neither
        // released nor cleared until the button is active again.
        isActive = s;
    }

    /// <summary>
    /// Gets the active.
    /// </summary>
    /// <returns><c>true</c>, if active was gotten, <c>false</c> otherwise.</returns>
    public bool GetActive()
    {
        return isActive;
    }

    /// <summary>
    /// Sets the disable.
    /// </summary>
    /// <param name="s">If set to <c>true</c> s.</param>
    public void SetDisable(bool s)
    {
        // Disabling suppresses only the sprite swap and the scale tweens; the click event at
        // release is not gated by this flag.
        disabled = s;
    }

    /// <summary>
    /// Determines if is disabled.
    /// </summary>
    /// <returns><c>true</c> if this instance is disabled; otherwise, <c>false</c>.</returns>
    public bool isDisabled()
    {
        return disabled;
    }
    /// <summary>
    /// Normal this instance.
    /// </summary>
    public void Normal()
    {
        // render is only assigned in Start, so this needs Start to have run when hasTexture is
        // set.
        if (hasTexture)
        {
            render.sprite = texture1;
        }
    }
    /// <summary>
    /// Selected this instance.
    /// </summary>
    public void Selected()
    {
        if (hasTexture)
        {
            render.sprite = texture2;
        }
    }

    // Use this for initialization
    void Start() {
        if (cam == null)
        {
            // Update raycasts from cam, so without an assigned camera one is looked up by the
            // "HUDCamera" tag.
            cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
        }
        // At most one rescale runs, with the flags passed through; if both flags are false the
        // transform is left as authored.
        if (MultiresScale && MultiresPosition)
        {
            makeMultiresolution(true, true);
        }
        else
        if (MultiresPosition)
        {
            makeMultiresolution(false, true);
        }
        else
        if (MultiresScale)
        {
            makeMultiresolution(true, false);
        }

        // Taken after the resolution adjustment so the tween targets match the adjusted size
        // rather than the authored one.
        px = transform.localScale.x;
        py = transform.localScale.y;

        render = gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>() as SpriteRenderer;
    }

    public float offsetX = 0.5f, offsetY = 0.5f;
    // Update is called once per frame
    void Update() {
        // The mouse ray is the default; the touch branch replaces it per touch.
        if (isActive)
        {
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;

                // Mobile players use touches only and every other platform uses the mouse, so the
                // editor takes the mouse path.
                if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                // Each touch is tested on its own, so any finger whose ray hits this collider can
                // press or release the button.
                for (int i = 0; i < Input.touchCount; i++)
                {

                    Touch t = Input.GetTouch(i);
                    ray = cam.ScreenPointToRay(t.position);
                    if (t.phase == TouchPhase.Began)
                    {
                        // The ray is limited to 100 units, and only a hit on this button's own
                        // collider counts.
                        if (Physics.Raycast(ray, out hitInfo, 100.0f) &&
                        hitInfo.collider.transform == transform)
                        {
                            isTouchDown = true;
                            selected = transform;
                            if (!disabled)
                            {
                                if (hasTexture)
                                {
                                    render.sprite = texture2;
                                }
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype",
                                iTween.EaseType.easeOutElastic));
                            }
                        }
                    }
                    // Each moved frame over the button starts a new 0.4 second tween toward the
                    // pressed scale and reapplies the pressed sprite.
                    if (t.phase == TouchPhase.Moved)
                    {
                        if (selected && !disabled)
                        {
                            if (Physics.Raycast(ray, out hitInfo, 100.0f) && selected == hitInfo.collider.transform)
                            {
                                if (isTouchDown)
                                {
                                    if (hasTexture)
                                    {
                                        render.sprite = texture2;
                                    }
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype",
                                    iTween.EaseType.easeOutElastic));
                                }
                                else
                                {
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype",
                                    iTween.EaseType.easeOutElastic));
                                }
                            }

                        }
                    }
                    // Visual state resets on release even if the finger has left the button, but a
                    // click needs the release over it.
                    if (t.phase == TouchPhase.Ended)
                    {
                        if (selected)
                        {
                            if (isTouchDown)
                            {
                                isTouchDown = false;
                                if (!disabled)
                                {
                                    iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype",
                                    iTween.EaseType.easeOutElastic));
                                    if (hasTexture)
                                    {
                                        render.sprite = texture1;
                                    }
                                }
                            }
                            // The event fires only when it has subscribers and the release ray
                            // hits the transform the press started on; sliding off before release
                            // cancels the click.
                            if (Physics.Raycast(ray, out hitInfo, 100.0f) && TouchDown_Click_Event != null
                            && selected == hitInfo.collider.transform)
                            {
                                TouchDown_Click_Event(gameObject);
                            }
                            selected = null;
                        }
                    }
                }
                }
                else
                {
                    // Mirrors the touch path: button down, held and up stand for Began, Moved and
                    // Ended.
                    if (Input.GetMouseButtonDown(0))
                    {
                    if (Physics.Raycast(ray, out hitInfo, 100.0f) &&
                        hitInfo.collider.transform == transform)
                    {
                        isTouchDown = true;
                        selected = transform;
                        if (!disabled)
                        {
                            if (hasTexture)
                            {
                                render.sprite = texture2;
                            }
                            iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype",
                            iTween.EaseType.easeOutElastic));
                        }
                    }
                }

                // GetMouseButton is also true on the press frame, so this runs right after the
                // press block on that frame.
                if (Input.GetMouseButton(0) && selected && !disabled)
                {
                    if (Physics.Raycast(ray, out hitInfo, 100.0f) && selected == hitInfo.collider.transform)
                    {
                        if (isTouchDown)
                        {
                            if (hasTexture)
                            {
                                render.sprite = texture2;
                            }
                            iTween.ScaleTo(gameObject, iTween.Hash("x", px - offsetX, "y", py - offsetY, "time", 0.4f, "easetype",
                            iTween.EaseType.easeOutElastic));
                        }
                        else
                        {
                            iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype",
                            iTween.EaseType.easeOutElastic));
                        }
                    }
                }
                else
                        if (Input.GetMouseButtonUp(0))
                {
                    if (selected)
                    {
                        if (isTouchDown)
                        {
                            isTouchDown = false;
                            if (!disabled)
                            {
                                iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype",
                                iTween.EaseType.easeOutElastic));
                                if (hasTexture)
                                {
                                    render.sprite = texture1;
                                }
                            }
                        }
                        if (Physics.Raycast(ray, out hitInfo, 100.0f) && TouchDown_Click_Event != null
                        && selected == hitInfo.collider.transform)
                        {
                            TouchDown_Click_Event(gameObject);
                        }
                        selected = null;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds a GUI-space rectangle around the button's screen position from the sprite's size as
    /// converted by Utils.getX and Utils.getY.
    /// </summary>
    Rect createRect()
    {
        float midX = cam.WorldToScreenPoint(transform.position).x;
        // Screen space has its origin at the bottom left and GUI space at the top left, so Y is
        // flipped against the screen height.
        float midY = Screen.height - cam.WorldToScreenPoint(transform.position).y;

        float sizeX = Utils.getX(this.render.sprite.rect.width) / 2;
        float sizeY = Utils.getY(this.render.sprite.rect.height) / 2;

        // The left and top edges sit half the converted sprite rect away from the centre; width
        // and height come from the converted textureRect.
        return new Rect(midX - sizeX, midY - sizeY, Utils.getX(this.render.sprite.textureRect.width), Utils.getY(this.render.sprite.textureRect.height));
    }
    /// <summary>
    /// Raised with this button's GameObject so one handler can serve several buttons.
    /// </summary>
    public event Action<GameObject> TouchDown_Click_Event;
    public bool MultiresPosition = true;
    public bool MultiresScale = true;  
    /// <summary>
    /// When set, Y scale gets the same factor as X; otherwise only X is rescaled.
    /// </summary>
    public bool maintainAspectRation;
    /// <summary>
    /// Sets the multiresolution.
    /// </summary>
    /// <param name="MultiresScale">If set to <c>true</c> multires scale.</param>
    /// <param name="MultiresPosition">If set to <c>true</c> multires position.</param>
    public void makeMultiresolution(bool MultiresScale, bool MultiresPosition)
    {
        float currentWidth = Screen.width;
        float currentHeight = Screen.height;

        float scaleX = transform.localScale.x;
        float scaleY = transform.localScale.y;

        // Factor is (reference height / reference width) × (screen width / screen height); at the
        // default 800×480 on a 1920×1080 screen it is 0.6 × 1.778 ≈ 1.067, so X scale 1 becomes
        // about 1.067.
        float toScaleX = scaleX * DefaultScreenHeight / DefaultScreenWidth * currentWidth / currentHeight;

        float toScaleYProper = scaleY * DefaultScreenHeight / DefaultScreenWidth * currentWidth / currentHeight;

        if (MultiresScale)
        {
            if(!maintainAspectRation)
            transform.localScale = new Vector3(toScaleX, transform.localScale.y, transform.localScale.z);
            else
                transform.localScale = new Vector3(toScaleX, toScaleYProper, transform.localScale.z);
        }
        if (MultiresPosition)
        {
            // Only the X position is stretched by the same factor; Y and Z are kept.
            float toPosX = transform.localPosition.x * DefaultScreenHeight / DefaultScreenWidth * currentWidth / currentHeight;
            transform.localPosition = new Vector3(toPosX, transform.localPosition.y,
                transform.localPosition.z);
        }
    }
     /// <summary>
     /// Reference resolution; on a screen of exactly this aspect the factor is 1 and nothing
     /// changes.
     /// </summary>
     public int DefaultScreenHeight = 480;
     public int DefaultScreenWidth = 800;
}
