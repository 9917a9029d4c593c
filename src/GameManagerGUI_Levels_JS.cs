/*
 * Every physics step reads bullets, carrots and lives from the GameManager_Levels_JS on this same
 * GameObject and shows them as textures from numberTextures. Bullets are clamped to 0 to 99 on two
 * digits, carrots to 0 to 999 on three, and lives use one texture. The manager is fetched once in
 * Awake, so it must sit on this object, and numberTextures is indexed by digit value.
 */
using UnityEngine;

public class GameManagerGUI_Levels_JS : MonoBehaviour 
{
	public GUITexture bulletDigit01;
	public GUITexture bulletDigit02;
	
	public GUITexture carrotDigit01;
	public GUITexture carrotDigit02;
	public GUITexture carrotDigit03;
	
	public GUITexture lifesDigit01;
	
	public Texture2D[] numberTextures;
	
	private Transform trans;
	private GameManager_Levels_JS gameManagerScript;
	
	private int bulletsCollected;
	private int carrotCollected;
	private int hearthCollected;
	private int lifesLimit;
    
	public void Awake ()
	{
		trans = transform;
		gameManagerScript = (GameManager_Levels_JS)trans.GetComponent(typeof(GameManager_Levels_JS));
	}

    public void FixedUpdate () 
    {
		SplitBulletNumbers();
		SplitCarrotNumber();
		// lifesLimit is read before HearthNumber, so the lives show right from the first step.
		lifesLimit = gameManagerScript.lifesLimit;
		HearthNumber();
	}
	
	public void SplitBulletNumbers()
	{
		bulletsCollected = gameManagerScript.bullets;
		// Clamping keeps the string to one or two characters, so digits[1] is read only in the
		// two-digit branch. For example, 7 shows 0 and 7, 42 shows 4 and 2, and 150 shows 9 and 9.
		bulletsCollected = Mathf.Clamp(bulletsCollected, 0, 99);
		int firstNum = 0;
		int secondNum = 0;
		string digits = bulletsCollected.ToString();

		if (bulletsCollected < 10)
		{
			firstNum = 0;
			secondNum = int.Parse (digits[0].ToString());
		}
		
		else if (bulletsCollected >= 10 && bulletsCollected < 100)
		{
			firstNum = int.Parse (digits[0].ToString());
			secondNum = int.Parse (digits[1].ToString());
		}
		
		bulletDigit01.texture = numberTextures[firstNum];
		bulletDigit02.texture = numberTextures[secondNum];
	}
	
	public void SplitCarrotNumber()
	{
		carrotCollected = gameManagerScript.carrotCollected;
		// Examples: 5 gives 0, 0, 5; 123 gives 1, 2, 3; and 1500 is clamped to 999.
		carrotCollected = Mathf.Clamp(carrotCollected, 0, 999);
		int firstNum = 0;
		int secondNum = 0;
		int thirdNum = 0;
		string carrot = carrotCollected.ToString();
		
		if (carrotCollected < 10)
		{
			firstNum = 0;
			secondNum = 0;
			thirdNum = int.Parse (carrot[0].ToString());
		}
		
		else if (carrotCollected >= 10 && carrotCollected < 100)
		{
			firstNum = 0;
			secondNum = int.Parse (carrot[0].ToString());
			thirdNum = int.Parse (carrot[1].ToString());
		}
		
		else if (carrotCollected >= 100 && carrotCollected < 1000)
		{
			firstNum = int.Parse (carrot[0].ToString());
			secondNum = int.Parse (carrot[1].ToString());
			thirdNum = int.Parse (carrot[2].ToString());
		}
		
		carrotDigit01.texture = numberTextures[firstNum];
		carrotDigit02.texture = numberTextures[secondNum];
		carrotDigit03.texture = numberTextures[thirdNum];
	}
	
	public void HearthNumber()
	{
		hearthCollected = gameManagerScript.lifesNum;
		// The capped value indexes numberTextures directly. With lifesLimit 3 and lifesNum 5,
		// numberTextures[3] is shown.
		if (hearthCollected > lifesLimit)
			hearthCollected = lifesLimit;
		lifesDigit01.texture = numberTextures[hearthCollected];
	}
}
