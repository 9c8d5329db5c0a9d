using UnityEngine;

/// <summary>
/// Reaches the game's systems from anywhere.
/// </summary>
public static class GameRoot {

    private static AdsSystem _adsSystem;
    private static SpawnSystem _spawnSystem;
    private static PlayerData _playerData;
    private static FlyController _planeControl;
    private static ScreenGameHUD _gameHUD;

    public static AdsSystem GetAdsSystem()
    {
        if (_adsSystem == null) {
            _adsSystem = new AdsSystem();
        }
        return _adsSystem;
    }

    public static SpawnSystem GetSpawnSystem()
    {
        if (_spawnSystem == null) {
            _spawnSystem = new SpawnSystem();
        }
        return _spawnSystem;
    }

    public static PlayerData GetPlayerData()
    {
        if (_playerData == null) {
            _playerData = new PlayerData();
        }
        return _playerData;
    }

    /// <summary>
    /// The plane controller in the scene; one is created if the scene has none.
    /// </summary>
    public static FlyController GetPlaneControl()
    {
        return FindOrCreate(ref _planeControl);
    }

    /// <summary>
    /// The HUD in the scene; one is created if the scene has none.
    /// </summary>
    public static ScreenGameHUD GetGameHUD()
    {
        return FindOrCreate(ref _gameHUD);
    }

    /// <summary>
    /// The loaded stage with this id; an unknown id gives a blank StageInfo.
    /// </summary>
    public static StageInfo GetStageInfo(string stageId)
    {
        StageInfo info;
        return StageManager.Manager.Stages.TryGetValue(stageId, out info) ? info : new StageInfo();
    }

    public static void DestroyCurrentStage()
    {
        StageManager.Manager.DestroyCurrentStage();
    }

    /// <summary>
    /// Passes the settings to every decoration registered on DynamicDecoration._updateDynamicSettings.
    /// </summary>
    public static void UpdateDynamicLayout(DynamicDecoration.UpdateSettings settings)
    {
        System.Action<DynamicDecoration.UpdateSettings> handlers = DynamicDecoration._updateDynamicSettings;
        if (handlers != null) {
            handlers(settings);
        }
    }

    private static T FindOrCreate<T>(ref T cached) where T : MonoBehaviour
    {
        if (cached == null) {
            T[] live = Object.FindObjectsOfType<T>();
            if (live != null && live.Length > 0) {
                cached = live[0];
            }
            else {
                cached = new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
        return cached;
    }
}

/// <summary>
/// The ad service: initialized, with no ad network here.
/// </summary>
public class AdsSystem {

    public bool IsInitialized()
    {
        return true;
    }

    public string[] AvailableNetworks()
    {
        return new string[0];
    }
}

/// <summary>
/// Destroys the objects it spawned (it has spawned none) and the objects handed to it.
/// </summary>
public class SpawnSystem {

    public void DestroyAllObjects()
    {
    }

    public void DestroyObject(GameObject obj)
    {
        Object.Destroy(obj);
    }
}
