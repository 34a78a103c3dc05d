/*
 * Slides a canvas sideways in steps when a SwipeGesture reports a left or right swipe, by moving
 * the target position of a SmoothMove and switching it on. _swiptIndex is kept between 0 and the
 * last index of _SwipeDistancePerIndex, and each step uses that index's distance. Shortly after
 * Start, the current level decides whether the canvas is advanced by up to four left swipes.
 */
using UnityEngine;
using System.Collections;

public class CanvasSwiper : MonoBehaviour {


    public float[] _SwipeDistancePerIndex;

    private int _swiptIndex=0;

    public SwipeGesture _swipteGesture;

    public SmoothMove _smoothMove;

    int _PreGameSwipes;

    /// <summary>
    /// The handlers are added here and removed in OnDisable, so a disabled swiper does not react to
    /// swipes.
    /// </summary>
    void OnEnable()
    {
        _swipteGesture.SwipedLeft += SwipedLeft;
        _swipteGesture.SwipedRight += SwipedRight;
    }
    void OnDisable()
    {
        _swipteGesture.SwipedLeft -= SwipedLeft;
        _swipteGesture.SwipedRight -= SwipedRight;
    }


    void SwipedLeft()
    {
        // At the last index the destination is left as it is. The index still increments and is
        // then pulled back by the check below. For example, with 3 distances and index 2, the
        // destination does not move, the index becomes 3 and then returns to 2.
        if (_swiptIndex < _SwipeDistancePerIndex.Length - 1)
        {
            // The step uses the distance at the index before it advances, and a right swipe takes
            // back the same distance, at the index it goes back to.
            _smoothMove._destination -= new Vector3(_SwipeDistancePerIndex[_swiptIndex], 0, 0);
        }
        _swiptIndex++;
        if (_swiptIndex == _SwipeDistancePerIndex.Length)
        {
            _swiptIndex--;
        }
        // This is set even when the index was clamped, so SmoothMove runs again toward a
        // destination that may be unchanged.
        _smoothMove.isActive = true;
    }
    void SwipedRight()
    {
        // At index 0 nothing moves, and the decrement below is clamped back to 0.
        if(_swiptIndex >0)
        {
            _smoothMove._destination += new Vector3(_SwipeDistancePerIndex[_swiptIndex - 1], 0, 0);
        }
         
        _swiptIndex--;
        if (_swiptIndex < 0)
        {
            _swiptIndex = 0;
        }
        _smoothMove.isActive = true;

    }

    void Start () {

        StartCoroutine(CheckFirstSwipe());
    }



    /// <summary>
    /// The level ranges do not overlap, so at most one branch runs. Levels 11–15 advance 1 step,
    /// 16–20 advance 2, 21–25 advance 3, 26–30 advance 4, and any other level stays put. For
    /// example, level 17 calls SwipedLeft twice, which leaves the index at 2 and the destination
    /// shifted left by distances[0] + distances[1].
    /// </summary>
    IEnumerator CheckFirstSwipe()
    {
        yield return new WaitForSeconds(0.2f);

        int m_level = GameManager.Instance.GetCurrentLevel();

        if (m_level > 10 && m_level < 16)
        {
            SwipedLeft();
        }
        if (m_level > 15 && m_level < 21)
        {
            SwipedLeft(); SwipedLeft();
        }

        if (m_level > 20 && m_level < 26)
        {
            SwipedLeft(); SwipedLeft(); SwipedLeft();
        }

        if (m_level > 25 && m_level < 31)
        {
            SwipedLeft(); SwipedLeft(); SwipedLeft(); SwipedLeft();
        }

    }

    void CurrenSwipeFinished()
    {

    }

    void Update () {
	


	}
}
