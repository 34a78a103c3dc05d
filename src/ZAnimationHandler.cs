/*
 * Gives other code static access to the latest started instance and its stars animation reference.
 */
using UnityEngine;

public class ZAnimationHandler : MonoBehaviour
{
    public StarsAnimation _starsAniamtionObj;
    public static ZAnimationHandler Instance { get; private set; }

    private void Start()
    {
        // Assigned in Start, so Instance stays null for code running earlier.
        Instance = this;
    }

    public void PlayCoinsAnimation()
    {
    }

    public void PlaySparkleAnimation()
    {
    }
}
