/*
 * Restores the world slider to the saved "CurrentWorld" page, resets time scale and volume, and
 * shows the saved carrot count, capped at 9999, as four digit textures. SplitCarrotNumber pads the
 * count with leading zeros according to its size and uses each digit's value as an index into
 * numbers, so numbers is read by digit value 0 to 9 and digitGUI needs four slots. LoadingScreen
 * shows the loading camera and disables the settings, left and right buttons.
 */
using UnityEngine;

public class GameController_WorldChoose_JS : MonoBehaviour 
{
	public int carrotCollected;
	public GUITexture[] digitGUI;
	public Texture2D[] numbers;
	public WorldsSlide_JS worldButtonsSlider;
	public GameObject loadingCam;
	public EasyButton settingsBttn;
	public EasyButton leftBttn;
	public EasyButton rightBttn;
	
	private int currentPageLoad;
	
	public void Start () 
	{
		currentPageLoad = PlayerPrefs.GetInt("CurrentWorld");
		worldButtonsSlider.currentPage = currentPageLoad;
		Time.timeScale = 1;
		AudioListener.volume = 1;
        carrotCollected = PlayerPrefs.GetInt("CarrotCollected");
        // The cap keeps the count to at most four characters, so the character indexing in
        // SplitCarrotNumber stays within the string.
        if (carrotCollected > 9999)
			carrotCollected = 9999;
		
		SplitCarrotNumber();
    }

   public void SplitCarrotNumber()
   {
           int firstNum = 0;
           int secondNum = 0;
           int thirdNum = 0;
           int fourthNum = 0;
           string carrot = carrotCollected.ToString();
                
           // Each branch reads only as many characters as the number has. For example, 57 takes
           // the second branch and gives 0, 0, 5, 7, and 1234 gives 1, 2, 3, 4.
           if (carrotCollected < 10)
               {
                   firstNum = 0;
                   secondNum = 0;
                   thirdNum = 0;
                   fourthNum = int.Parse(carrot[0].ToString());
               }
                
           else if (carrotCollected >= 10 && carrotCollected < 100)
               {
                   firstNum = 0;
                   secondNum = 0;
                   thirdNum = int.Parse(carrot[0].ToString());
                   fourthNum = int.Parse(carrot[1].ToString());
               }
               
           else if (carrotCollected >= 100 && carrotCollected < 1000)
               {
                   firstNum = 0;
                   secondNum = int.Parse(carrot[0].ToString());
                   thirdNum = int.Parse(carrot[1].ToString());
                   fourthNum = int.Parse(carrot[2].ToString());
               }
                 
           else  if (carrotCollected >= 1000)
               {
                   firstNum = int.Parse(carrot[0].ToString());
                   secondNum = int.Parse(carrot[1].ToString());
                   thirdNum = int.Parse(carrot[2].ToString());
                   fourthNum = int.Parse(carrot[3].ToString());
               }
               
        digitGUI[0].texture = numbers[firstNum];
        digitGUI[1].texture = numbers[secondNum];
        digitGUI[2].texture = numbers[thirdNum];
        digitGUI[3].texture = numbers[fourthNum];
    }
    
    /// <summary>
    /// Writes back the in-memory count, which after Start may be the capped 9999 rather than the
    /// stored value.
    /// </summary>
    public void ReSaveCarrots ()
    {
        PlayerPrefs.SetInt("CarrotCollected", carrotCollected);
    }
    
    public void LoadSettings ()
    {
        Application.LoadLevel ("SettingsScene");
    }
    
    
 	public void LoadingScreen (bool state) 
    {
		loadingCam.SetActive(state);
		settingsBttn.enable = false;
		leftBttn.enable = false;
		rightBttn.enable = false;
	}
}
