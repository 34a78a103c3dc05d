/*
 * Places two background pieces at the screen's left and right edges, then keeps the main camera's
 * x between the world x of the screen centre and that of one and a half screen widths, both taken
 * once in Start.
 */
using UnityEngine;

public class ParallexPositioning : MonoBehaviour
{
	public Transform bg1;
	public Transform bg2;

    public float minX;
    public float maxX;
	public Transform camera;
	void Start()
    {
        float posi1 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width , Screen.height)).x;
        float posi2 = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height)).x;
        bg1.position = new Vector3(posi2, bg1.position.y, bg1.position.z);
        bg2.position = new Vector3(posi1, bg2.position.y, bg2.position.z);

         minX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height)).x;
         // With integer division, Screen.width*2 - Screen.width/2 is one and a half widths: a
         // width of 1080 gives pixel 1620.
         maxX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*2 - Screen.width/2 , Screen.height)).x;
    }

    void Update()
    {
       Camera.main.transform.position = new Vector3(Mathf.Clamp(Camera.main.transform.position.x, minX, maxX), Camera.main.transform.position.y, Camera.main.transform.position.z);
	}
}
