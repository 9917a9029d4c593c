/*
 * Keeps this object at the main camera's position with z lowered by 10. Start shows the manager's
 * worldNumber and levelNumber as textures from numbersTextures with a dash between them, so both
 * numbers must be valid indexes.
 */
using UnityEngine;

public class PauseScreenAction_JS : MonoBehaviour 
{
	public Transform mainCamera;
	public Renderer worldDigit;
	public Renderer dash;
	public Renderer levelDigit;
	public Texture2D[] numbersTextures;
	public Texture2D dashTexture;

	private Transform trans;
	private GameManager_Levels_JS gameController;
	
	
	private int worldNumber;
	private int levelNumber;

	public void Awake ()
	{
		trans = transform;
		gameController = (GameManager_Levels_JS)GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
	}
	
	public void Start()
	{
		worldNumber = gameController.worldNumber;
		levelNumber = gameController.levelNumber;
			
		worldDigit.material.mainTexture = numbersTextures[worldNumber];
		dash.material.mainTexture = dashTexture;
		levelDigit.material.mainTexture = numbersTextures[levelNumber];
	}
	
	public void OnEnable()
	{
		// Setting the position here places the screen before its first frame after activation.
		// LateUpdate runs after the Update calls, so it follows any camera move made in them.
		trans.position = mainCamera.position - new Vector3 (0, 0, 10);
	}
	
	public void LateUpdate()
	{
		trans.position = mainCamera.position - new Vector3 (0, 0, 10);
	}
}
