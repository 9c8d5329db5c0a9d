using System.Runtime.InteropServices;
using UnityEngine;
using Milenor;
using System.Collections.Generic;

public class MilenorManager : MonoBehaviour
{
    // The name of the Milenor SDK DLL as known to the LINKER

    internal const string MilenorSDKDllName = "__Internal";

    public static readonly string stagingServerUrl = "https://api.backend.example/identity/";
    public static readonly string productionServerUrl = "https://api.backend.example/identity/";
    public static readonly string developmentServerUrl = null;


    public MilenorConfiguration DefaultConfiguration;

    public static MilenorConfiguration CustomConfiguration = null;

    public MilenorClientCredentials ClientCredentials;

    public static MilenorClientCredentials CustomCredentials = null;

    [StructLayout(LayoutKind.Sequential)]
    public struct IdentityParams
    {
        // Milenor identity variables

        public string serverUrl;
        public string clientId;
        public string clientSecret;
        public string clientVersion;

        public string locale;
        public string distributionChannel;
        public string definition;
        public string buildId;

        public IdentityParams(MilenorConfiguration configuration, MilenorClientCredentials clientCredentials)
        {
            this.serverUrl = configuration.serverUrl;

            this.clientId = clientCredentials.ClientID;
            this.clientSecret = clientCredentials.ClientSecret;
            this.clientVersion = configuration.clientVersion;

            this.locale = configuration.locale;
            this.distributionChannel = configuration.distributionChannel;
            this.definition = configuration.definition.ToString();

            this.buildId = configuration.buildId;
        }

    }

    #if UNITY_EDITOR
    public bool UseAnalyticsInEditor;
    #endif

    public Milenor.Debug.DebugMode DebugMode;
    
    public static bool isInitialized = false;

    private static Dictionary<string, bool> _ServiceInitializationDictionary;
    public static readonly string[] ServiceNames = new string[] { "IdentityService" };

    //- DLL imports (SDK native interface)
    [DllImport (MilenorSDKDllName, EntryPoint="_milenor_initializeSdk")]
    static extern void _milenor_initializeSdk(ref IdentityParams parameters, bool shouldEnableAnalytics, string publisherName, string productName, string absolutePath);

    [DllImport (MilenorSDKDllName, EntryPoint="_milenor_destroySdk")]
    static extern void _milenor_destroySdk();

    [DllImport (MilenorSDKDllName, EntryPoint="_milenor_update")]
    static extern void _milenor_update(float deltaTime);

    [DllImport (MilenorSDKDllName, EntryPoint="_milenor_activate")]
    static extern void _milenor_activate(bool shouldBeActivated);

    private float timeSinceLastUpdate = 0;

    public MilenorManager ()
    {
    }

    /// <summary>
    /// Helper method, adds all the Milenor components to the GameObject
    /// </summary>
    void _AddMilenorComponents()
    {
        gameObject.AddComponent<MilenorClient>();
        gameObject.AddComponent<MilenorLeaderboard>();
        gameObject.AddComponent<MilenorMailbox>();
    }

    void _AddServiceIfEnabled(string serviceName)
    {
        if(_ServiceInitializationDictionary.ContainsKey(serviceName) && _ServiceInitializationDictionary[serviceName])
        {
            this.gameObject.AddComponent(serviceName);
        }
    }

    public void OnMilenorLogMessage(string message)
    {
        MilenorClient.OnMilenorLogMessage(message);
    }

    void Awake()
    {
        // Unity's serializer gives the two fields an instance; here they may be left unset.
        IdentityParams parameters = new IdentityParams(CustomConfiguration ?? DefaultConfiguration ?? new MilenorConfiguration(),
                                                       CustomCredentials ?? ClientCredentials ?? new MilenorClientCredentials());
        #if UNITY_EDITOR
        bool shouldEnableAnalytics = UseAnalyticsInEditor;
        #else
        bool shouldEnableAnalytics = true;
        #endif
        _milenor_initializeSdk(ref parameters, shouldEnableAnalytics, null, null, System.IO.Directory.GetCurrentDirectory());
        MilenorIdentity.Initialize();

        _ServiceInitializationDictionary = new Dictionary<string, bool>();
        var startupConfiguration = Resources.Load<MilenorStartupConfiguration>(MilenorStartupConfiguration.CONFIGURATIONS_PATH + MilenorStartupConfiguration.CONFIGURATION_DEFAULTNAME);
        if (startupConfiguration != null)
        {
            foreach (var entry in startupConfiguration.ConfigurationEntries)
                _ServiceInitializationDictionary[entry.ServiceName] = entry.IsEnabled;
        }
        _AddMilenorComponents();
        foreach (var serviceName in ServiceNames)
            _AddServiceIfEnabled(serviceName);
        isInitialized = true;
    }

    void Update()
    {
        timeSinceLastUpdate += Time.deltaTime;
        // _milenor_update gets the time since its last call; a frame of
        // 0.5 seconds or more is skipped.
        if(timeSinceLastUpdate < 0.5){
            _milenor_update(timeSinceLastUpdate);
            timeSinceLastUpdate = 0;
        }
        else {
            timeSinceLastUpdate = 0;
        }
    }

    internal static void DestroyServices()
    {
        foreach(var serviceName in ServiceNames)
        {
            var component = GameObject.Find(serviceName);
            if(component != null) {
                Destroy(component);
            }
        }
    }

    void OnApplicationPause(bool paused)
    {
        #if UNITY_IOS
        _milenor_activate(!paused);
        #endif
    }
}
