using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using RENROREX.Achievements;
using RENROREX.Signals;
using RENROREX.Misc;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class AchievementManager : MonoBehaviour, IChainListener {

    /// <summary>
    /// Keys into Achievements for CompleteAchievement(string); a key missing from the dictionary
    /// only logs a warning.
    /// </summary>
    public const string CatAchievement = "CatFound";
    public const string YetiAchievement = "YetiFound";
    public const string MummyAchievement = "MummyFound";
    public const string RobotAchievement = "RobotFound";
    public const string BigfootAchievement = "BigfootFound";

	public GameObject AchievementPrefab;
    public GameObject AchievementGroup1;
    public GameObject AchievementGroup3;
	
	private GameObject AchievementContainer;

    // Reward var
	private int AchievementReward;

	/// <summary>
	/// Maps an achievement name to its analyzer; see AddAnalyzer.
	/// </summary>
	private Dictionary<String, Action<bool>> analyzers;
    private BubbleSignal _signal;

    /// <summary>
    /// Together with loggedUserId, this gates PostAchievementToService.
    /// </summary>
    private bool loggedIn = false;
    private string loggedUserId;

    // Actions are executed during the next Update() call
    private Queue<Action> deferredActions;
    
    private static AchievementManager _instance;
    private Dictionary<string, RENROREX.Achievements.Achievement> _achievements;

    /**
     * The achievement manager handles game achievements, saving, loading, initializing both custom UI
     * the platform specific one.
     */
    public AchievementManager ()
    {
    }

    /// <summary>
    /// The setter is private, so only this class assigns the shared instance.
    /// </summary>
    public static AchievementManager Instance {
        
        get { return _instance; }
        private set
        {
            _instance = value;
        }
    }

    public Dictionary<string, RENROREX.Achievements.Achievement> Achievements {
        
        get { return _achievements; }
        private set
        {
            _achievements = value;
        }
    }
    private void Awake () {
        Instance = this;
        analyzers = new Dictionary<String, Action<bool>>();
        deferredActions = new Queue<Action>();
        _signal = DefaultInjections.injector.GetInstance<BubbleSignal>();
        AddAchievements();
    }
    // Connect to the social platform
    private void InitializeSocialBackend () {
    }

    /**
     * Load the achievements and sync with the social platform
     */
    private void Start ()
    {
        Load();
        AchievementContainer = GameObject.Find("AchievementContainer");
    }

    /**
     * Adds a specific analyzer to check. Analyzers are called when new achievements are detected. The idea is that
     * each analyzer has a corresponding achievement id. Often you will not need analyzers at all, but you can use
     * them to provide more protection. Granting additional value for an achievement like beating a boss might be
     * counted like this:
     *
     *
     * analyzers.Add("SpeedyLazuli",
		v => {
			return true;
		});
     */
    public void AddAnalyzer (string name, Action<bool> a)
    {
    }

	void Update()
	{
        while (deferredActions.Count > 0)
            deferredActions.Dequeue()();
	}
	
	// Set rewards to only those achievements awarded to the user
	private void SetAchievementRewards ()
	{
	}
	
	private void SyncAchievements(IAchievement[] achievements) {

    } 
	
	 /// <summary>
	 /// An unknown name only logs a warning: no reward, event or posting happens.
	 /// </summary>
	 public void CompleteAchievement ( string name ){

	 	RENROREX.Achievements.Achievement a;
	 	
	 	// The indexer below runs only when TryGetValue found a non-null entry.
	 	Achievements.TryGetValue(name, out a);
        if(a != null)
            CompleteAchievement(Achievements[name]);
		
        else
        	Debug.LogWarning ("Achievement named: "+ name +", not linked with any achievement key in the AchievementList's Achievements Hashtable !! Rewards and other actions for this achievement will not be able to occur until you link it with its respective achievement key! " );
	        
	 }

    /// <summary>
    /// The default overload always sends the completion event.
    /// </summary>
    private void CompleteAchievement(RENROREX.Achievements.Achievement ach)
    {
        CompleteAchievement(ach, true);
    }

    /// <summary>
    /// sendEvent false completes the achievement without dispatching an event.
    /// </summary>
    private void CompleteAchievement(RENROREX.Achievements.Achievement ach, bool sendEvent)
    {
        ach.Achieved = true;
        if (sendEvent)
            _signal.Dispatch(new AchievementCompleted(ach));
        PostAchievementToService(ach);
        Save();
    }

    /**
     * Loads the save achievements using a user specific id, such as google play id, apple game center id
     * or some other id.
     */
    private void Load(string userId = "")
    {
        AddAchievements();
        foreach (RENROREX.Achievements.Achievement a in Achievements.Values) {
            string saved = DefaultSave.GetSaveValue<string>("Achievement_" + userId + "_" + a.Name);
            if (saved != null)
                JsonConvert.PopulateObject(saved, a);
        }
    }

    /**
     * Delegates to save one achievement at a time to storage
     */
    private void Save()
    {
        foreach (RENROREX.Achievements.Achievement a in Achievements.Values)
            DefaultSave.SaveValue("Achievement_" + loggedUserId + "_" + a.Name,
                JsonConvert.SerializeObject(new { a.Achieved, a.RewardCollected, a.currentValue }));
    }
	
    private void CreateUIItems () {
        foreach (Transform old in AchievementContainer.transform)
            Destroy(old.gameObject);
        foreach (RENROREX.Achievements.Achievement a in Achievements.Values) {
            AchievementItem item = ((GameObject)Instantiate(AchievementPrefab)).GetComponent<AchievementItem>();
            item.transform.SetParent(AchievementContainer.transform);
            item.descriptionLocale.requestedLocale = a.DescriptionTextId;
            item.SetAchievement(a);
        }
    }

    private void UpdateAchievementProgress(string name, float value, float target) {
    }

    public void UpdateUIItems(GameObject achievementContainer = null)
    {
        if (achievementContainer != null)
            AchievementContainer = achievementContainer;
        CreateUIItems();
    }

    /**
     * Jsons each achievement for saving. Unity is Mono3, so using attributes minify wouldn't work!
     */
    private void AddAchievements()
    {
        Achievements = new Dictionary<string, RENROREX.Achievements.Achievement>();
        foreach (RENROREX.Achievements.Achievement a in JsonConvert.DeserializeObject<List<RENROREX.Achievements.Achievement>>(Resources.Load<TextAsset>("Achievements").text))
            Achievements.Add(a.Name, a);
    }

    #region SIGNALING
    public void Listen<T>(T message)
    {
        AchievementUnlockEvent unlock = message as AchievementUnlockEvent;
        if (unlock != null && unlock.Type == AchievementUnlockEvent.AchievementType.Mummy && !Achievements[MummyAchievement].Achieved) {
            unlock.Taken = true;
            CompleteAchievement(MummyAchievement);
        }

        // Load runs before loggedIn and loggedUserId are set, so posting to the service is still
        // blocked while saved data loads.
        if(message is LoginEvent) {
            // Load for the specific user
            Load((message as LoginEvent).user.id);
            loggedIn = true;
            // Stored so that later posts can check the social platform is still on the same
            // account.
            loggedUserId = (message as LoginEvent).user.id;
        }

        if(message is MilenorPostback) {

            MilenorPostback skypost = message as MilenorPostback;
            Debug.Log("Mittarin sisallossa on " + skypost.PostbackDictionary.Count + " asiaa, ja placement on " + skypost.placement);
           
            // ZPZJK
            if(skypost.PostbackDictionary.ContainsKey("rwd_cur")) {
                Debug.Log ("Signal received for MilenorPostback: " + skypost.PostbackDictionary["rwd_cur"] + " " + skypost.PostbackDictionary["rate"] + " " + skypost.PostbackDictionary["promo"] + " " + skypost.PostbackDictionary["gtype"]);
                // Goes through the string overload, so an unlinked key only logs a warning.
                this.CompleteAchievement("ZPZJK"); 
            }
            else
                Debug.Log("FVCK!!!");
        }
    }
    #endregion
	
    /// <summary>
    /// Posts only when logged in, the achievement has a Play id, and the active social user still
    /// matches the login.
    /// </summary>
    private void PostAchievementToService(RENROREX.Achievements.Achievement arc) {
        // Only allow posting to internal service if logged in
        if (loggedIn == true)
        {
            if (arc.PlayServiceId != "") {
                // Check we are in the same account
                if (loggedUserId == Social.Active.localUser.id) {
                    // Unity's ReportProgress takes a percentage, so 100 reports the achievement as
                    // fully completed.
                    Social.Active.ReportProgress(arc.PlayServiceId, 100, doneSuccesfully => {
                        if (!doneSuccesfully) {
                            Debug.LogWarning(
                                "Play achievement " + arc.Name + " reporting returned a charge, " +
                                "possibly due to a previous game event such as cache loading [" +
                                100 + "]");
                            // One retry is queued for the next Update; its result is ignored, so a
                            // failure is retried at most once.
                            deferredActions.Enqueue(() => Social.Active.ReportProgress(arc.PlayServiceId, 100, (b) => { }));
                        }
                    });
                    // This logs when the request is sent, before the result arrives.
                    Debug.Log("Posting " + arc.Name + " achievement to Play Game Services");
                }
            }
        }
    }

    /// <summary>
    /// Analyzers take a bool to match the Action&lt;bool&gt; that AddAnalyzer stores.
    /// </summary>
    private void AnalyzerCheckForFlightDistance(bool v) { }

    private void AnalyzerCheckForCrashCount(bool v) { }

    private void AnalyzerFlyWithoutCrash(bool v) { }

    private void AnalyzerStarsCollected(bool v) { }

    private void AnalyzerCoinsCollected(bool v) { }

    private void AnalyzerCheckpointsOpened(bool v) { }

    private void AnalyzerTimePlayed(bool v) { }

}
