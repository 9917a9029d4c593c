/*
 * Shows a lock sign with the number of carrots needed to unlock its linked world button, drawn as
 * four digit textures. Start copies that price from the WorldChooseBttn_JS and draws it.
 * OnTouchBegin and OnTouchEnd swap in and out a pressed texture. On release, if the world-choose
 * game controller holds enough carrots, the price is spent, the button is unlocked and saved, and
 * the controller's count is written back, redrawn and saved.
 */
using UnityEngine;

[System.Serializable]
public class LockNoteUI_JS : UnityEngine.MonoBehaviour
{
    [HideInInspector]
    public int carrotsToDisplay;
    public WorldChooseBttn_JS flowerToUnlock;
    public UnityEngine.Texture2D textureOff;
    public UnityEngine.Texture2D textureOn;
    public UnityEngine.Renderer[] digitPlanes;
    public UnityEngine.Texture2D[] numbers;
    private UnityEngine.Renderer render;
    private GameController_WorldChoose_JS gameController;
    private int collectedCarrots;
    public LockNoteUI_JS()
    {
    }

    public virtual void Awake()
    {
        this.render = this.transform.renderer;
        this.gameController = (GameController_WorldChoose_JS)UnityEngine.GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameController_WorldChoose_JS));
    }

    public virtual void Start()
    {
        this.carrotsToDisplay = this.flowerToUnlock.carrotsToUnlock;
        this.collectedCarrots = this.gameController.carrotCollected;
        this.SplitNumberDigits();
    }

    /// <summary>
    /// Pads the price with leading zeros to four digits and uses each digit as an index into
    /// numbers, so that array needs entries 0 to 9 and digitPlanes at least four. For 57 the string
    /// is "57", so the planes show 0, 0, 5, 7. Values of 10000 or more show only their first four
    /// digits, so 12345 shows 1, 2, 3, 4.
    /// </summary>
    public virtual void SplitNumberDigits()
    {
        int firstNum = 0;
        int secondNum = 0;
        int thirdNum = 0;
        int fourthNum = 0;
        string digits = this.carrotsToDisplay.ToString();
        if (this.carrotsToDisplay < 10)
        {
            firstNum = 0;
            secondNum = 0;
            thirdNum = 0;
            fourthNum = int.Parse(digits[0].ToString());
        }
        else if (this.carrotsToDisplay >= 10 && this.carrotsToDisplay < 100)
        {
            firstNum = 0;
            secondNum = 0;
            thirdNum = int.Parse(digits[0].ToString());
            fourthNum = int.Parse(digits[1].ToString());
        }
        else if (this.carrotsToDisplay >= 100 && this.carrotsToDisplay < 1000)
        {
            firstNum = 0;
            secondNum = int.Parse(digits[0].ToString());
            thirdNum = int.Parse(digits[1].ToString());
            fourthNum = int.Parse(digits[2].ToString());
        }
        else if (this.carrotsToDisplay >= 1000)
        {
            firstNum = int.Parse(digits[0].ToString());
            secondNum = int.Parse(digits[1].ToString());
            thirdNum = int.Parse(digits[2].ToString());
            fourthNum = int.Parse(digits[3].ToString());
        }

        this.digitPlanes[0].material.mainTexture = this.numbers[firstNum];
        this.digitPlanes[1].material.mainTexture = this.numbers[secondNum];
        this.digitPlanes[2].material.mainTexture = this.numbers[thirdNum];
        this.digitPlanes[3].material.mainTexture = this.numbers[fourthNum];
    }

    public virtual void OnTouchBegin()
    {
        this.render.material.mainTexture = this.textureOn;
    }

    public virtual void OnTouchEnd()
    {
        // Reads the count again at release rather than relying on the one from Start, because
        // every unlock lowers the controller's count.
        this.collectedCarrots = this.gameController.carrotCollected;
        if (this.collectedCarrots >= this.carrotsToDisplay)
        {
            // For example, 30 collected and a price of 25 leaves 5, which is written back to the
            // controller before it redraws and saves its count.
            this.collectedCarrots -= this.carrotsToDisplay;
            this.flowerToUnlock.buttonActive = true;
            // State 1 also hides the button's lockNoteUI object inside SaveFlowerState.
            this.flowerToUnlock.SaveFlowerState(1);
            this.flowerToUnlock.UnlockAudio();
            this.gameController.carrotCollected = this.collectedCarrots;
            this.gameController.SplitCarrotNumber();
            this.gameController.ReSaveCarrots();
        }

        // Restored whether or not the unlock happened, undoing the pressed look from OnTouchBegin.
        this.render.material.mainTexture = this.textureOff;
    }

    public virtual void Main()
    {
    }
}
