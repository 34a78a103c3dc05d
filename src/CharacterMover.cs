/*
 * Moves a character along the points of an LSPath through a SmoothTransformMove. Positions passed
 * in are 1-based and become 0-based point indices. A stepping call advances a single point toward
 * the target, a direct call moves straight to the target's point, and a third call jumps there
 * with no movement. When the mover reports arrival, GameLevelSelection.ObjectMovedToPoint is told.
 */
using UnityEngine;
public class CharacterMover : MonoBehaviour {



    public LSPath _path;

    public int _StartIndex;

    public bool _StartFromCurrentIndex=false;

    [SerializeField]
    private int _currentIndex = 0;

    private int _indexToMoveTo = 0;

    private SmoothTransformMove _simpleMove;

    public GameLevelSelection _GameLevelSelection;
	// Use this for initialization
	void Awake () {

        // Awake runs before OnEnable, so the component is already fetched when the arrival handler
        // is subscribed.
        _simpleMove = GetComponent<SmoothTransformMove>();


    }

    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so there is one handler at a time.
        _simpleMove.ObjectReachedAtDestination += ObjectReachedAtPoint;

    }

    void OnDisable()
    {
        _simpleMove.ObjectReachedAtDestination -= ObjectReachedAtPoint;
    }
	void Start () {

        // Start runs after Awake and OnEnable, so any move call made before Start works from the
        // serialized _currentIndex.
        _currentIndex =_StartIndex;



    }
	
	// Update is called once per frame
	void Update () {



    }

    public void MoveToWardsPosition(int m_position)
    {

        // Each call moves at most one point, and the caller repeats the call to go further. For
        // example, with m_position 4 and _currentIndex 1, the target index is 3, the index becomes
        // 2, and a single move is started. After an increment the index cannot pass the target, so
        // the second branch cannot also run.
        _indexToMoveTo =  m_position-1;


        if (_currentIndex<_indexToMoveTo)
        {
            _currentIndex++;
            GoTo(_currentIndex);

        }

        if(_currentIndex>_indexToMoveTo)
        {
            _currentIndex--;
            GoTo(_currentIndex);
        }
    }


   public void MoveToPosition(int m_position)
    {
        _currentIndex = m_position - 1;
        GoTo(_currentIndex);

    }

    public void MoveToPositionWithOutAnimation(int m_position)
    {
        _currentIndex = m_position - 1;
        // This sets the position directly and does not go through StartMove.
        transform.position = _path._points[_currentIndex].position;

    }
    void GoTo(int m_index)
    {


        _simpleMove.StartMove(_path._points[m_index].position);
   



    }

    public void ObjectReachedAtPoint()
    {
        _GameLevelSelection.ObjectMovedToPoint();
    }

}
