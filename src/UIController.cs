using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Leaderboards;
using RENROREX.Signals;

// UI controller manages all menu items that are a part of the ingame UI
// Also manages the pausing of the game
public class UIController : MonoBehaviour, IChainListener {
    /// <summary>
    /// Unknown is last. Init is the starting value for both currentState and previousState.
    /// </summary>
    public enum MenuState {
        Init,
        Intro,
        Load,
        Loading,
        Crash,
        Pause,
        Stats,
        Ingame,
        Settings,
        Mainmenu,
        Reset,
        Shop,
        StageEnd,
        Achievements,
        RestartWarning,
        PopUp,
        PopUpLanguage,
        StageStart,
        StageStartBoss,
        StageStartChallenge,
        Leaderboards,
        PopupShopIngame,
        PowerUps,
        WheelOfFortune,
        WorldMap,
        WorldMap2,
        FlightControl,
        Credits,
        PowerUpsUnlocked,
        NoMoreRetries,
        IOS8Reward,
        QuitWarning,
		ForceUpdate,
        Unknown
    }
    
    /// <summary>
    /// Static, so it is shared by every UIController and survives the loss of any one instance.
    /// </summary>
    public static bool slowerFrameRate = false;

    public GameObject menuButtons;
	public GameObject PlaneObj;

    // Transports to move different menu parts in and out of screen
    public GameObject transportCrash, transportPause, transportEnd, transportClose;

    MenuButtons buttons;
    /// <summary>
    /// Links a menu state to the scene that holds its menu.
    /// </summary>
    Dictionary<MenuState, string> menuScenes;

    MenuState previousState = MenuState.Init;
    MenuState currentState = MenuState.Init;

    /// <summary>
    /// Filled by AddMenu, one MenuBase per state.
    /// </summary>
    Dictionary<MenuState, MenuBase> menus;
    /// <summary>
    /// LIFO history: PushState adds the current state and PopState returns to the most recent one.
    /// </summary>
    Stack<MenuState> menuStack = new Stack<MenuState>();

	tk2dUIManager manager;
	tk2dUIAudioManager audioManager;

    bool firstRun = true;
    bool stageLoaded = false;
    bool gameStarted = false;
    float stageLoadingTime;
    /// <summary>
    /// Keeps a reward flow from being started twice.
    /// </summary>
    bool rewardStarted = false;

    public bool MenusLoaded = false;
    BubbleSignal _uiSignal;

    bool stageRecordsLoaded = false;

    public static UIController Instance { get; private set; }

    public static ScreenGameHUD GetGameHUD()
    {
        return GameRoot.GetGameHUD();
    }

    /// <summary>
    /// Times the back key between presses.
    /// </summary>
    float pushEscTimer = 0;
    /// <summary>
    /// Only this class sets the pause flag. Callers go through PauseGame and UnpauseGame.
    /// </summary>
    public bool IsPaused { get; private set; }

    void Awake()
    {
        Instance = this;
        _uiSignal = BubbleChain.global.GetSignal<BubbleSignal>(BubbleSettings.GUI_SIGNAL);
    }

    void SetFramesPerSecond() {
    }

    // Will feed all gameobject buttons of a given MenuState to the buttons-list
    // First one sets the component width which is normally applied to the buttons from the prefabs
    public void AddMenu(MenuState state, MenuBase menuBase) {
    }

    void Update() {
    }

    // Hides everything, sets game timeScale to 0
    public void PauseGame()
    {
        DoPause();
    }

    void DoPause()
    {
        IsPaused = true;
        Time.timeScale = 0;
        _uiSignal.Dispatch(new PauseGameEvent());
    }

    // Hides menu contents, sets game timeScale to 1
    public void UnpauseGame()
    {
        DoUnpause();
    }

    void DoUnpause()
    {
        IsPaused = false;
        Time.timeScale = 1;
        _uiSignal.Dispatch(new ResumeGameEvent());
    }

    void OnDestroy()
    {
    }

    void OnApplicationPause(bool pausing)
    {
    }
    
    public void FinishIntro() {
    }

    public void RestartStage() {
    }

	public void ShowPopUpText(string text){
	}

    public void ShowPopUp(string textId, params object[] vars) {
    }

	public void ClosePopUp(){
	}

    public void StartGame() {
    }
    
    public void RetryFromCheckpoint() {
    }

    public void Failed() {
    }
    
    void HideMenu() {
    }
    
    void ShowMenu() {
    }

    // Changes the UIState to a given one
    public void SwitchState(MenuState state) {
    }

    public void PushLeaderboards (BoardType boardType, string stage, bool showBelow = false) {
    }

	// Next state is not yet ready to show
    // takes current state and pushes it to the top of a lifo stack, and changes to the new state
    public void PushState(MenuState state) {
    }

    // Next state is not yet ready to show
    // takes current state and pushes it to the top of a lifo stack, and changes to the new state
    // second variable: show the current menus below the new ones (such as popups)
    public void PushState(MenuState state, bool showBelow) {
    }

    // Pops the last state of the stack and changes to it
    public void PopState() {
    }

    // Changes state, starts loading needed components and hides the menu
    void ChangeState(MenuState next) {
        // Only records the new state; previousState is not updated here.
        currentState = next;
    }

    // Move transportable objects away from the view
    void HideTransports() {
    }

#region Touch events 

    // Releasing a touch over a menu item
    public void OnItemClicked(tk2dUIItem menuItem) {
    
    }

    public void OnItemDown(tk2dUIItem menuItem) {
    }

    public void OnItemUp(tk2dUIItem menuItem) {
    
    }

    public void OnItemRelease(tk2dUIItem menuItem) {
    }
#endregion
    #region Signals
    // Handle auto updating signal
    public void Listen<T>(T message)
    {
    
    }

    #endregion
}
