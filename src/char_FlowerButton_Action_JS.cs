/*
 * Drives one level-select flower button. Start points the button model's materials at the inactive
 * leaf textures, then LoadPrefs reads the keys that the score board writes for this level number.
 * AdjustButton then either plays a randomly offset Inactive animation or lights each earned leaf,
 * counts the leaves in iconsActive and picks a Sad, Neutral or Happy animation. When all three
 * leaves are earned, Update triggers a head shake after random pauses. A touch on an active button
 * shows the loading screen and loads the scene whose build index equals levelNumber.
 */
using UnityEngine;

[System.Serializable]
public class char_FlowerButton_Action_JS : MonoBehaviour
{
    public bool buttonActive;
    /// <summary>
    /// Used both as the suffix of the PlayerPrefs keys and as the build index passed to
    /// Application.LoadLevel, so the two must agree.
    /// </summary>
    public int levelNumber;
    public string separator1;
    public Texture2D carrotActive;
    public Texture2D carrotInactive;
    public Texture2D flowerActive;
    public Texture2D flowerInactive;
    public Texture2D mushActive;
    public Texture2D mushInactive;
    public float headShakeMin;
    public float headShakeMax;
    /// <summary>
    /// AllIcons bases the mood on all three leaves; CarrotIcon makes any earned leaf count as
    /// Happy.
    /// </summary>
    public CheckIcons checkIcons;

    private Transform trans;
    private Animator anim;
    private bool carrotsGot;
    private bool flowersGot;
    private bool mushroomsGot;
    /// <summary>
    /// Number of earned leaves, 0 to 3; Start resets it to zero and only the three leaf methods
    /// increase it.
    /// </summary>
    private int iconsActive;
    private Material[] materials;
    private float timeCount;
    /// <summary>
    /// The random wait before the next head shake; timeCount counts up toward it.
    /// </summary>
    private float headShakePause;
    private GameController_LevelChoose_JS gameController;

    public char_FlowerButton_Action_JS() {
        separator1 = "The Leaf Textures";
        checkIcons = CheckIcons.AllIcons;
    }

    public virtual void Awake() {
        trans = transform;
        anim = (Animator) trans.GetComponent(typeof(Animator));
        gameController = (GameController_LevelChoose_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameController_LevelChoose_JS));
    }

    public virtual void Start() {
        // Replaced a few lines below by the renderer's own material array.
        materials = new Material[4];
        iconsActive = 0;

        // The model is found by its child name; slots 1, 2 and 3 of its materials hold the carrot,
        // flower and mushroom leaves.
        Renderer buttonRenderer = trans.FindChild("char_flowerButton_MDL").gameObject.renderer;
        materials = buttonRenderer.materials;

        carrotsGot = false;
        flowersGot = false;
        mushroomsGot = false;

        // Every leaf starts inactive, so only the leaves marked earned in LoadPrefs are switched
        // to their active textures.
        materials[1].mainTexture = carrotInactive;
        materials[2].mainTexture = flowerInactive;
        materials[3].mainTexture = mushInactive;

        LoadPrefs();
    }

    public virtual void Update() {
        // Only buttons with all three leaves ever shake their heads; for the others the timer
        // never runs.
        if (iconsActive == 3)
        {
            timeCount += Time.deltaTime;
            if (timeCount >= headShakePause)
            {
                HeadShake();
            }
        }
    }

    public virtual void LoadPrefs() {
        // GetInt returns 0 for missing keys, so a level that has never been unlocked or starred
        // reads as inactive with no leaves.
        int active = PlayerPrefs.GetInt("Active" + levelNumber);
        int carrots = PlayerPrefs.GetInt("Carrots" + levelNumber);
        int flowers = PlayerPrefs.GetInt("Flowers" + levelNumber);
        int mushrooms = PlayerPrefs.GetInt("Mushrooms" + levelNumber);

        if (active == 1)
        {
            // Only ever set to true here, so a button marked active in the Inspector stays active
            // even when no unlock key exists.
            buttonActive = true;
        }
        if (carrots == 1)
        {
            carrotsGot = true;
        }
        if (flowers == 1)
        {
            flowersGot = true;
        }
        if (mushrooms == 1)
        {
            mushroomsGot = true;
        }

        AdjustButton();
    }

    public virtual void HeadShake() {
        timeCount = 0;
        headShakePause = Random.Range(headShakeMin, headShakeMax);
        anim.SetTrigger("ShakeHead");
    }

    public virtual void AdjustButton() {
        if (buttonActive)
        {
            CarrotLeafTexture();
            FlowerLeafTexture();
            MushLeafTexture();
            AdjustAnimation();
            // Schedules the first head shake; Update later reschedules one through HeadShake.
            if (iconsActive == 3)
            {
                headShakePause = Random.Range(headShakeMin, headShakeMax);
                timeCount = 0;
            }
        }
        else
        {
            // Starting at a random normalized time keeps the locked buttons from animating in
            // sync.
            anim.Play("Inactive", 0, Random.Range(0f, 1f));
        }
    }

    public virtual void CarrotLeafTexture() {
        if (carrotsGot)
        {
            materials[1].mainTexture = carrotActive;
            iconsActive++;
        }
    }

    public virtual void FlowerLeafTexture() {
        if (flowersGot)
        {
            materials[2].mainTexture = flowerActive;
            iconsActive++;
        }
    }

    public virtual void MushLeafTexture() {
        if (mushroomsGot)
        {
            materials[3].mainTexture = mushActive;
            iconsActive++;
        }
    }

    public virtual void AdjustAnimation() {
        if (checkIcons == CheckIcons.AllIcons)
        {
            // With all icons: 0 leaves plays Sad, 1 or 2 plays Neutral, and 3 plays Happy.
            int icons = iconsActive;
            if (icons == 0)
            {
                anim.Play("Sad", 0, Random.Range(0f, 1f));
            }
            else if (icons == 1 || icons == 2)
            {
                anim.Play("Neutral", 0, Random.Range(0f, 1f));
            }
            else if (icons == 3)
            {
                anim.Play("Happy", 0, Random.Range(0f, 1f));
            }
        }
        else if (checkIcons == CheckIcons.CarrotIcon)
        {
            // iconsActive still counts all three leaf types here, so a flower or mushroom leaf
            // alone also plays Happy.
            int icons = iconsActive;
            if (icons == 0)
            {
                anim.Play("Sad", 0, Random.Range(0f, 1f));
            }
            else if (icons >= 1 && icons <= 3)
            {
                anim.Play("Happy", 0, Random.Range(0f, 1f));
            }
        }
    }

    public virtual void OnTouchEnd() {
        if (buttonActive)
        {
            gameController.LoadingScreen(true);
            // Loads by build index rather than by scene name.
            Application.LoadLevel(levelNumber);
        }
    }
}
