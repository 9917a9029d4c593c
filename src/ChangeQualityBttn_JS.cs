/*
 * Makes this object one of a group of quality buttons. Start shows textureOff, then lights this
 * button if the saved "GraphicsQ" name maps to the same number as its setQuality value. When
 * touched it lights itself, calls TurnOffBttn on every entry of otherButtons, and applies and
 * saves the quality level whose QualitySettings name equals setQuality's name.
 */
using UnityEngine;

public class ChangeQualityBttn_JS : MonoBehaviour 
{
	public SetQuality setQuality;
	public Texture2D textureOff;
	public Texture2D textureOn;
	public ChangeQualityBttn_JS[] otherButtons;

	private Renderer render;

	private string loadGraphics;
	private string newGraphics;
	private int graphicsNum;
	private int enumToInt;

	private string[] qualityNames;

	public void Awake ()
	{
		render = (Renderer)transform.GetComponent(typeof(Renderer));
	}
	
	public void Start () 
	{
		enumToInt = (int)setQuality;
		qualityNames = QualitySettings.names;
		// The enum's name, not its number, is what SetQualityLevel looks up in
		// QualitySettings.names and what gets saved.
		newGraphics = setQuality.ToString();
		render.material.mainTexture = textureOff;
		LoadGraphics();
	}
	
	public void TurnOffBttn ()
	{
		render.material.mainTexture = textureOff;
	}
	
	public void LoadGraphics ()
	{
		if (PlayerPrefs.HasKey("GraphicsQ"))
			loadGraphics = PlayerPrefs.GetString("GraphicsQ");
		
		// With no saved key, loadGraphics stays null, which falls to default, so number 2 counts
		// as chosen.
		switch (loadGraphics)
		{
			case "NotBad":
				graphicsNum = 1;
				break;
			case "Good":
				graphicsNum = 2;
				break;
			case "Perfect":
				graphicsNum = 3;
				break;
			case "Insane":
				graphicsNum = 4;
				break;
			default:
				graphicsNum = 2;
				break;
		}
		
		if (graphicsNum == enumToInt)
			render.material.mainTexture = textureOn;
	}
	
	public void OnTouchBegin ()
	{
		render.material.mainTexture = textureOn;
		TurnOffOthers();
		SetQualityLevel(newGraphics);
	}
	
	public void SetQualityLevel (string qualityLevel)
	{
		// A name with no match leaves both the quality and PlayerPrefs unchanged. qualityNames is
		// filled in Start, so Start has to run before this.
		for (int i = 0; i < qualityNames.Length; i++)
		{
			if (qualityLevel == qualityNames[i])
			{
				QualitySettings.SetQualityLevel(i);
				PlayerPrefs.SetString("GraphicsQ", qualityLevel);
			}
		}
	}
	
	public void TurnOffOthers ()
	{
		for (int i = 0; i < otherButtons.Length; i++)
			otherButtons[i].TurnOffBttn();
	}
}
