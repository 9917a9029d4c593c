/*
 * Runs the end-of-level score board. Start copies the level's totals and the player's counts from
 * the game manager. CalculateCollected sets a star for each category that was fully completed, and
 * SavePrefs records the unlock, the stars and the running carrot total in PlayerPrefs.
 * ShowScoreOnBoard then reveals each count as three digit textures on a timed schedule, lighting a
 * leaf for every star, and FinishLevel shows the loading screen and loads the CleanMemory scene.
 * The stars, counts and material array are shared state filled in that order, so each step depends
 * on the one before it.
 */
using UnityEngine;

using System.Collections;

[System.Serializable]
public class char_FlowerBoard_Action_JS : MonoBehaviour
{
    public GameObject boardGeo;
    public Texture2D carrotLeafActive;
    public Texture2D flowerLeafActive;
    public Texture2D mushLeafActive;
    public Texture2D[] numberDigits;
    public Renderer[] carrotNumbers;
    public Renderer[] flowerNumbers;
    public Renderer[] mushNumbers;
    public bool checkCarrots;
    public bool checkFlowers;
    public bool checkMushrooms;
    public AudioClip showBoardSound;
    public AudioClip showIconSound;
    public GameObject carrotParticles;
    public GameObject flowerParticles;
    public GameObject mushParticles;

    private Transform trans;
    private Animator anim;
    /// <summary>
    /// Found in Awake by the game controller tag; Start reads every count from it, which relies on
    /// Awake having run first.
    /// </summary>
    private GameManager_Levels_JS gameManager;
    /// <summary>
    /// Holds the board's own material instances; slot 1 is the carrot leaf, 2 the flower leaf and 3
    /// the mushroom leaf.
    /// </summary>
    private Material[] materials;
    private int carrotInLevel;
    private int carrotCollected;
    private int flowerInLevel;
    private int flowerHappied;
    private int mushInLevel;
    private int mushKilled;
    private int worldNumber;
    private int levelNumber;
    /// <summary>
    /// The star flags are set only in CalculateCollected and read by SavePrefs and
    /// ShowScoreOnBoard.
    /// </summary>
    private bool carrotStar;
    private bool flowerStar;
    private bool mushStar;

    public char_FlowerBoard_Action_JS() {
        checkCarrots = true;
        checkFlowers = true;
        checkMushrooms = true;
    }

    public virtual void Awake() {
        trans = transform;
        anim = (Animator) trans.GetComponent(typeof(Animator));
        gameManager = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
        // Start replaces this array with the board renderer's materials, so the length given here
        // is not what ends up being used.
        materials = new Material[5];
    }

    public virtual void Start() {
        // Renderer.materials returns this renderer's own material instances, so the leaf texture
        // swaps below change only this board.
        materials = boardGeo.renderer.materials;
        // Runs alongside the rest of Start; the board sound plays 0.15 s later, independently of
        // the score timeline.
        StartCoroutine_Auto(StartSound());

        carrotInLevel = gameManager.carrotsNum;
        flowerInLevel = gameManager.happyFlowersNum;
        mushInLevel = gameManager.mushroomsNum;

        carrotCollected = gameManager.carrotCollected;
        flowerHappied = gameManager.flowerHappy;
        mushKilled = gameManager.mushKilled;

        levelNumber = gameManager.loadLevelNumber;
        worldNumber = gameManager.worldNumber;

        CalculateCollected();
    }

    public virtual void CalculateCollected() {
        // The test uses greater-or-equal, so a category with none in the level always earns its
        // star, because 0 >= 0.
        if (carrotCollected >= carrotInLevel)
        {
            carrotStar = true;
        }
        if (flowerHappied >= flowerInLevel)
        {
            flowerStar = true;
        }
        if (mushKilled >= mushInLevel)
        {
            mushStar = true;
        }
        SavePrefs();
    }

    public virtual void SavePrefs() {
        // Finishing level 4 sets "Active5" to 1, which the level-select button for level 5 reads
        // to become active.
        int nextLevel = levelNumber + 1;
        PlayerPrefs.SetInt("Active" + nextLevel, 1);

        // Star keys are only ever set to 1 here and never cleared, so a star earned earlier
        // remains when a replay falls short.
        if (carrotStar && checkCarrots)
        {
            PlayerPrefs.SetInt("Carrots" + levelNumber, 1);
        }
        if (flowerStar && checkFlowers)
        {
            PlayerPrefs.SetInt("Flowers" + levelNumber, 1);
        }
        if (mushStar && checkMushrooms)
        {
            PlayerPrefs.SetInt("Mushrooms" + levelNumber, 1);
        }

        // GetInt returns 0 when the key is missing; the total grows by this level's carrots every
        // time a level is finished, including replays.
        int totalCarrots = PlayerPrefs.GetInt("CarrotCollected");
        totalCarrots += carrotCollected;
        PlayerPrefs.SetInt("CarrotCollected", totalCarrots);
        PlayerPrefs.SetInt("CurrentWorld", worldNumber);

        StartCoroutine_Auto(ShowScoreOnBoard());
    }

    public virtual System.Collections.IEnumerator ShowScoreOnBoard()
    {
        // Timeline: carrots after 2 s, flowers 1.2 s later, mushrooms 1.2 s after that, then 0.5 s
        // before FinishLevel adds its own 2 s, so the scene changes about 6.9 s after this starts.
        yield return new WaitForSeconds(2);
        
        // Carrot digits are shown whatever checkCarrots is set to; the flower and mushroom split
        // methods check their own flags before showing anything.
        SplitCarrotDigits();
        if (carrotStar)
        {
            StartCoroutine_Auto(CarrotLeaf());
        }
        yield return new WaitForSeconds(1.2f);
        
        SplitFlowerDigits();
        if (flowerStar)
        {
            StartCoroutine_Auto(FlowerLeaf());
        }
        yield return new WaitForSeconds(1.2f);
        
        SplitMushDigits();
        if (mushStar)
        {
            StartCoroutine_Auto(MushLeaf());
        }
        yield return new WaitForSeconds(0.5f);
        
        StartCoroutine_Auto(FinishLevel());
    }

    public virtual System.Collections.IEnumerator CarrotLeaf()
    {
        if (checkCarrots)
        {
            anim.SetTrigger("CarrotLeaf");
            StarIconSound();
            // With a particle object assigned, the leaf texture changes 0.1 s after the particles
            // appear; without one, it changes in the same frame as the trigger.
            if (carrotParticles)
            {
                carrotParticles.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
            // Because this line sits inside the checkCarrots block, a cleared flag skips the
            // animation, the sound and the texture alike.
            materials[1].mainTexture = carrotLeafActive;
        }
    }

    public virtual System.Collections.IEnumerator FlowerLeaf()
    {
        if (checkFlowers)
        {
            anim.SetTrigger("FlowerLeaf");
            StarIconSound();
            if (flowerParticles)
            {
                flowerParticles.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
            materials[2].mainTexture = flowerLeafActive;
        }
    }

    public virtual System.Collections.IEnumerator MushLeaf()
    {
        if (checkMushrooms)
        {
            anim.SetTrigger("MushLeaf");
            StarIconSound();
            if (mushParticles)
            {
                mushParticles.SetActive(true);
                yield return new WaitForSeconds(0.1f);
            }
            materials[3].mainTexture = mushLeafActive;
        }
    }

    public virtual System.Collections.IEnumerator FinishLevel()
    {
        // Leaves 2 s for the last leaf animation to play before the loading screen covers the
        // board.
        yield return new WaitForSeconds(2);
        gameManager.LoadingScreen(true);
        Application.LoadLevel("CleanMemory");
    }

    /// <summary>
    /// Splits the count into hundreds, tens and units, with leading positions left at zero; for
    /// example 47 becomes "47", giving first 0, second 4 and third 7.
    /// </summary>
    public virtual void SplitCarrotDigits() {
        int first = 0;
        int second = 0;
        int third = 0;
        string digits = carrotCollected.ToString();

        if (carrotCollected < 10)
        {
            third = int.Parse(digits[0].ToString());
        }
        else if (carrotCollected < 100)
        {
            second = int.Parse(digits[0].ToString());
            third = int.Parse(digits[1].ToString());
        }
        else
        {
            first = int.Parse(digits[0].ToString());
            second = int.Parse(digits[1].ToString());
            third = int.Parse(digits[2].ToString());
        }
        DisplayCarrotNumber(first, second, third);
    }

    public virtual void DisplayCarrotNumber(int firstDigit, int secondDigit, int thirdDigit) {
        // numberDigits is indexed by the digit value, so it needs textures for 0 through 9 in
        // order.
        carrotNumbers[0].material.mainTexture = numberDigits[firstDigit];
        carrotNumbers[1].material.mainTexture = numberDigits[secondDigit];
        carrotNumbers[2].material.mainTexture = numberDigits[thirdDigit];
        // All three renderers are switched on, so leading zeros appear as the zero texture; 7 is
        // shown as 0 0 7.
        for (int n = 0; n < 3; n++)
        {
            carrotNumbers[n].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Works the same way as SplitCarrotDigits, but shows nothing when checkFlowers is false.
    /// </summary>
    public virtual void SplitFlowerDigits() {
        if (checkFlowers)
        {
            int first = 0;
            int second = 0;
            int third = 0;
            string digits = flowerHappied.ToString();

            if (flowerHappied < 10)
            {
                third = int.Parse(digits[0].ToString());
            }
            else if (flowerHappied < 100)
            {
                second = int.Parse(digits[0].ToString());
                third = int.Parse(digits[1].ToString());
            }
            else
            {
                first = int.Parse(digits[0].ToString());
                second = int.Parse(digits[1].ToString());
                third = int.Parse(digits[2].ToString());
            }
            DisplayFlowerNumber(first, second, third);
        }
    }

    public virtual void DisplayFlowerNumber(int firstDigit, int secondDigit, int thirdDigit) {
        flowerNumbers[0].material.mainTexture = numberDigits[firstDigit];
        flowerNumbers[1].material.mainTexture = numberDigits[secondDigit];
        flowerNumbers[2].material.mainTexture = numberDigits[thirdDigit];
        for (int n = 0; n < 3; n++)
        {
            flowerNumbers[n].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Works the same way as SplitCarrotDigits, but shows nothing when checkMushrooms is false.
    /// </summary>
    public virtual void SplitMushDigits() {
        if (checkMushrooms)
        {
            int first = 0;
            int second = 0;
            int third = 0;
            string digits = mushKilled.ToString();

            if (mushKilled < 10)
            {
                third = int.Parse(digits[0].ToString());
            }
            else if (mushKilled < 100)
            {
                second = int.Parse(digits[0].ToString());
                third = int.Parse(digits[1].ToString());
            }
            else
            {
                first = int.Parse(digits[0].ToString());
                second = int.Parse(digits[1].ToString());
                third = int.Parse(digits[2].ToString());
            }
            DisplayMushNumber(first, second, third);
        }
    }

    public virtual void DisplayMushNumber(int firstDigit, int secondDigit, int thirdDigit) {
        mushNumbers[0].material.mainTexture = numberDigits[firstDigit];
        mushNumbers[1].material.mainTexture = numberDigits[secondDigit];
        mushNumbers[2].material.mainTexture = numberDigits[thirdDigit];
        for (int n = 0; n < 3; n++)
        {
            mushNumbers[n].gameObject.SetActive(true);
        }
    }

    public virtual System.Collections.IEnumerator StartSound()
    {
        // The board sound plays at a raised pitch; the pitch stays at 1.2 on the shared
        // AudioSource until StarIconSound sets it back.
        audio.pitch = 1.2f;
        yield return new WaitForSeconds(0.15f);
        audio.PlayOneShot(showBoardSound);
    }

    public virtual void StarIconSound() {
        // Resets the pitch to 1 because StartSound left it at 1.2 on the same AudioSource.
        audio.pitch = 1f;
        if (showIconSound)
        {
            audio.PlayOneShot(showIconSound);
        }
    }
}
