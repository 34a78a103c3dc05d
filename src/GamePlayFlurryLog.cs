/*
 * Stores the current level number as text when the object starts.
 */
using UnityEngine;

public class GamePlayFlurryLog : MonoBehaviour {

    string levelNo = string.Empty;

    void Start () {

        levelNo = GameManager.Instance.GetCurrentLevel().ToString();
       
    }

    void OnDisable()
    {
      
    }
}
