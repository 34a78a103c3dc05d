/*
 * Ordered points that CharacterMover walks, one index for each level position.
 */
using UnityEngine;

public class LSPath : MonoBehaviour {

    public Transform[] _points;

}
