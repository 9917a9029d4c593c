/*
 * Holds and enforces per-level state. It keeps counters such as carrotCollected, which carrot
 * pickups add to, and clamps them every frame. It applies the level's fog and ambient light, and
 * fades audio in behind a short loading screen. Pause, death and flower states all reach the
 * player through ControlsActivation, which sets canMove on whichever input controller deviceType
 * selects. Awake must find that controller on this same object first.
 */
using System;
using UnityEngine;

[Serializable]
public class GameManager_Levels_JS : MonoBehaviour
{
    /// <summary>
    /// carrotCollected, flowerHappy and mushKilled are compared with carrotsNum, happyFlowersNum
    /// and mushroomsNum in SubmitScores.
    /// </summary>
    public int carrotCollected;
    public int flowerHappy;
    public int mushKilled;
    public int bullets;
    public int lifesNum;
    public int lifesLimit;
    public DeviceType deviceType;
    public LevelType levelType;
    public int worldNumber;
    public int levelNumber;
    public string separator1;
    public int carrotsNum;
    public int happyFlowersNum;
    public int mushroomsNum;
    public int bulletsNum;
    public string separator2;
    public bool fog;
    public Color fogColor;
    public float fogDensity;
    public float linFogStart;
    public float linFogEnd;
    public Color ambiendLight;
    public string separator3;
    public GameObject pauseScreen;
    public GameObject deadScreen;
    public float maxAudioVolume;
    public GameObject loadingCam;
    public EasyJoystick joystickRun;
    public EasyButton jumpBttn;
    public EasyButton shootBttn;
    public EasyButton pauseBttn;
    [HideInInspector]
    public int loadLevelNumber;
    [HideInInspector]
    public bool pauseGame;
    [HideInInspector]
    public bool playerInFlower;
    private Transform trans;
    private GameManager_Levels_JS gameController;
    private KeyboardController_JS keyboardController;
    private iOS_Controller_JS iOSController;
    private bool increaseVolume;
    private bool deadScreenActive;
    private GameObject achievementsObj;
    /// <summary>
    /// A value of 1 means sound on and 0 means muted, and it is also the volume the fade in Update
    /// stops at. Without a saved "SoundMute" key it stays 0, so the volume silenced in Awake is not
    /// raised.
    /// </summary>
    [HideInInspector]
    public int soundLoadPref;

    public GameManager_Levels_JS()
    {
        this.lifesNum = 5;
        this.lifesLimit = 5;
        this.separator1 = "Number Of Objects In Level";
        this.separator2 = "Render Settings";
        this.separator3 = "Attached Screens";
        this.maxAudioVolume = 0.75f;
    }

    public virtual void Awake()
    {
        // The level starts hidden and silent; StartLevelLoading hides the loading camera again
        // 0.15 s after Start.
        this.loadingCam.SetActive(true);
        AudioListener.volume = 0f;
        this.pauseBttn.enable = false;
        this.trans = this.transform;
        this.gameController = (GameManager_Levels_JS) GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent(typeof(GameManager_Levels_JS));
        this.achievementsObj = GameObject.Find("Achievements");
        // Only the controller matching deviceType is fetched and the other stays null. Every later
        // branch on deviceType must use the same two cases.
        if (this.deviceType == DeviceType.Computer)
            this.keyboardController = (KeyboardController_JS) this.trans.GetComponent(typeof(KeyboardController_JS));
        else if (this.deviceType == DeviceType.TouchDevice)
            this.iOSController = (iOS_Controller_JS) this.trans.GetComponent(typeof(iOS_Controller_JS));
    }

    public virtual void Start()
    {
        // Restores normal time, because Time.timeScale carries over between scenes and PauseGame
        // sets it close to zero.
        Time.timeScale = 1f;
        if (PlayerPrefs.HasKey("SoundMute"))
            this.soundLoadPref = PlayerPrefs.GetInt("SoundMute");
        if (this.soundLoadPref == 1)
            this.increaseVolume = true;
        this.AdjustRenderSettings();
        // Numbers levels across worlds at six per world; for example, world 2 level 3 gives
        // (2-1)*6+3 = 9.
        this.loadLevelNumber = ((this.worldNumber - 1)*6) + this.levelNumber;
        this.StartCoroutine(this.StartLevelLoading());
    }

    public virtual void Update()
    {
        // Clamped every frame, so other components can add or subtract freely. Carrots stay in
        // 0..999, bullets in 0..99 and lives in 0..lifesLimit.
        this.carrotCollected = Mathf.Clamp(this.carrotCollected, 0, 999);
        this.bullets = Mathf.Clamp(this.bullets, 0, 99);
        this.lifesNum = Mathf.Clamp(this.lifesNum, 0, this.lifesLimit);
        // The fade rises 0.2 per second and reaches 1 in about five seconds. The check below ends
        // it once the volume reaches soundLoadPref.
        if (this.increaseVolume)
            AudioListener.volume += Time.deltaTime*0.2f;
        if (!(AudioListener.volume < this.soundLoadPref))
            this.increaseVolume = false;
    }

    /// <summary>
    /// Flower state stops PauseGame from pausing, and outside chopper levels it stops UnpauseGame
    /// from turning controls back on.
    /// </summary>
    public virtual void PlayerInFlower()
    {
        this.playerInFlower = true;
        if (this.deviceType == DeviceType.Computer)
            this.keyboardController.canMove = false;
        else if (this.deviceType == DeviceType.TouchDevice)
            this.iOSController.canMove = false;
    }

    public virtual void PauseSwitch()
    {
        if (this.pauseGame)
            this.UnpauseGame();
        else
            this.PauseGame();
    }

    public virtual void PauseGame()
    {
        // Pausing is refused if no pause screen is assigned, the dead screen is up, or the player
        // is in a flower.
        if (this.pauseScreen && !this.deadScreenActive && !this.playerInFlower)
        {
            this.ControlsActivation(0);
            // Time is scaled to 0.00001, so deltaTime-based motion almost stops while Update still
            // runs; this is what lets Escape reach PauseSwitch.
            Time.timeScale = 1.0E-05f;
            this.pauseGame = true;
            this.pauseScreen.SetActive(true);
        }
    }

    public virtual void UnpauseGame()
    {
        // While the dead screen is up, the pause flag and time scale are left alone, but the step
        // below can still turn controls back on.
        if (!this.deadScreenActive)
        {
            this.pauseGame = false;
            Time.timeScale = 1f;
            if (this.pauseScreen)
                this.pauseScreen.SetActive(false);
        }
        // Controls return unless the player is in a flower, and in chopper levels they return even
        // then.
        if (!this.playerInFlower || this.levelType == LevelType.Chopper)
            this.ControlsActivation(1);
    }

    public virtual void AdjustRenderSettings()
    {
        RenderSettings.fog = this.fog;
        RenderSettings.fogColor = this.fogColor;
        RenderSettings.fogDensity = this.fogDensity;
        RenderSettings.fogStartDistance = this.linFogStart;
        RenderSettings.fogEndDistance = this.linFogEnd;
        RenderSettings.ambientLight = this.ambiendLight;
    }

    /// <summary>
    /// Toggles between 1 and 0 and changes the volume at once. Any other value leaves the volume as
    /// it is and is saved unchanged.
    /// </summary>
    public virtual void SoundSwitch()
    {
        if (this.soundLoadPref == 1)
        {
            this.soundLoadPref = 0;
            AudioListener.volume = 0f;
        }
        else if(this.soundLoadPref == 0)
        {
            this.soundLoadPref = 1;
            AudioListener.volume = 1f;
        }
        PlayerPrefs.SetInt("SoundMute", this.soundLoadPref);
    }

    /// <summary>
    /// 0 disables movement and 1 enables it; any other value does nothing.
    /// </summary>
    public virtual void ControlsActivation(int active)
    {
        if (active == 0)
        {
            if (this.deviceType == DeviceType.Computer)
                this.keyboardController.canMove = false;
            else if (this.deviceType == DeviceType.TouchDevice)
                this.iOSController.canMove = false;
        }
        else if (active == 1)
            if (this.deviceType == DeviceType.Computer)
                this.keyboardController.canMove = true;
            else if (this.deviceType == DeviceType.TouchDevice)
                this.iOSController.canMove = true;
    }

    /// <summary>
    /// After one second, shows the dead screen and sets deadScreenActive, which then blocks
    /// PauseGame and the unpausing part of UnpauseGame.
    /// </summary>
    public virtual System.Collections.IEnumerator OutOfLifes()
    {
        yield return new WaitForSeconds(1f);
        if (this.deadScreen)
        {
            this.deadScreenActive = true;
            this.ControlsActivation(0);
            this.deadScreen.SetActive(true);
        }
    }

    /// <summary>
    /// Unity calls this with true when the application loses focus on mobile, so the level pauses
    /// itself unless it is dead or in a flower.
    /// </summary>
    public virtual void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && !deadScreenActive && !playerInFlower)
            PauseGame();
    }

    /// <summary>
    /// Sets this object's own AudioSource to full volume; the global listener volume stays under
    /// the fade in Update.
    /// </summary>
    public virtual System.Collections.IEnumerator StartLevelLoading()
    {
        yield return new WaitForSeconds(0.15f);
        loadingCam.SetActive(false);
        pauseBttn.enable = true;
        audio.volume = 1f;
    }

    /// <summary>
    /// On touch devices this turns off all on-screen controls and does not turn them back on
    /// itself.
    /// </summary>
    public virtual void LoadingScreen(bool state)
    {
        loadingCam.SetActive(state);
        if (deviceType == DeviceType.TouchDevice)
        {
            joystickRun.enable = false;
            jumpBttn.enable = false;
            shootBttn.enable = false;
            pauseBttn.enable = false;
        }
    }

    /// <summary>
    /// Only runs if an object named Achievements exists when Awake runs. DontRequireReceiver keeps
    /// a missing handler from logging an error.
    /// </summary>
    public virtual void SubmitScores()
    {
        if (this.achievementsObj)
        {
            this.achievementsObj.SendMessage("SubmitLeaderboard", this.carrotCollected, SendMessageOptions.DontRequireReceiver);
            // Three stars need all three targets met or beaten; for example, 30 of 30 carrots
            // still fails with one mushroom short.
            if (this.carrotCollected >= this.carrotsNum && this.flowerHappy >= this.happyFlowersNum && this.mushKilled >= this.mushroomsNum)
                this.achievementsObj.SendMessage("GetThreeStarsAch", SendMessageOptions.DontRequireReceiver);
            this.achievementsObj.SendMessage("ResetCollectibleInlevel", SendMessageOptions.DontRequireReceiver);
            this.achievementsObj.SendMessage("SaveAchievementsValuePrefs", SendMessageOptions.DontRequireReceiver);
        }
    }
}
