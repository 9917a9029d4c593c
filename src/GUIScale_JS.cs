/*
 * Each frame sets the object's scale to scaleOnRatio1, with y multiplied by the screen's
 * width-to-height ratio.
 */
using UnityEngine;

public class GUIScale_JS : MonoBehaviour 
{
    public Vector2 scaleOnRatio1 = new Vector2(0.1f,0.1f);

	private Transform trans;
	private float widthHeightRatio;
	
	public void Start () 
    {
		trans = transform;
		SetScale();
	}
	
	public void Update () 
    {
		SetScale();
	}
	
	public void SetScale () 
    {
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		
		// The sizes are copied into floats first, so the division keeps its fraction; at 1920x1080
		// the ratio is about 1.78, and a y of 0.1 becomes about 0.178.
		widthHeightRatio = screenWidth / screenHeight;
		
		trans.localScale = new Vector3(scaleOnRatio1.x,					//Here the size configs part
		    						   widthHeightRatio * scaleOnRatio1.y,
		    						   1);
	}
}
