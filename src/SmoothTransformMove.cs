/*
 * Eases an object's world position toward a target Transform, raises ObjectReachedAtDestination
 * once it is within 0.1 units, then stops.
 */
using UnityEngine;

public class SmoothTransformMove:MonoBehaviour{ 
     public Transform _destination;
     public bool isActive;
     public bool DestroyOnDestination;
     public float speed =0.1f;

    public event System.Action ObjectReachedAtDestination;

     // Use this for initialization
     void Start () {     
     }
     
     // Update is called once per frame
     void Update () {
         if( isActive){     
             // Each frame closes speed times deltaTime of the remaining gap; at speed 4 and 60
             // frames a second, that is about 6.7 percent.
             transform.position = Vector3.Lerp(transform.position, _destination.position, speed * Time.deltaTime);
             if(DestroyOnDestination){
                 // Destroy takes effect after the frame, so the arrival check below still runs in
                 // this frame.
                 if(Vector3.Distance(transform.position,_destination.position) < 10){                 
                     Destroy(gameObject);    
                 }
             }

             if (Vector3.Distance (transform.position, _destination.position) < .1f) {
             	if (ObjectReachedAtDestination != null) {
					ObjectReachedAtDestination ();
				}
                 isActive = false;
            }
         }
         
     }

     public void StartMove(Vector3 m_Destination){ 
         // This moves the shared destination Transform itself, so anything else placed by that
         // Transform moves too.
         _destination.position = m_Destination;

         isActive = true;
     }

     public void MoveToPoint(Vector3 m_Destination){
    
     _destination.position = m_Destination;
     isActive = true;
}
     public void Pause(){
         isActive = false;
     }

     public void Resume(){
         isActive = true;
     }

}
