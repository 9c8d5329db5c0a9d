/*
 * Music player with one clip field for each value of the Music enum and a single AudioSource.
 * Update checks every frame whether menu music is waiting to start. It calls Play once the app
 * clock time is above zero and the current scene is not Race, and it clears menuMusicWait first so
 * that Play runs only once for each wait. The control methods and Listen have empty bodies.
 */
using UnityEngine;
using RENROREX.Signals;
using RENROREX.Misc;
using RENROREX;

public class BackgroundMusic : MonoBehaviour, IChainListener {

    public AudioClip musicBoss;
    public AudioClip musicChallenge;
    public AudioClip musicCredits;
    public AudioClip musicEgypt;
    public AudioClip musicFuture;
    public AudioClip musicLevelEnd;
    public AudioClip musicLogo;
    public AudioClip musicMenu;
    public AudioClip musicTheme;
    public AudioClip musicTutorial;
    public AudioClip musicWinter;
    public AudioClip musicJungle;

    public AudioSource bgMusicSource;

    public AudioClip BgMusicClip;
    /// <summary>
    /// Pitch starts at normal, 1.
    /// </summary>
    private float musicPitch = 1;

    private bool menuMusicWait = false;
    private static BackgroundMusic _instance;
    private float previousVolume;

    public static BackgroundMusic Instance
    {
        get { return _instance; }
        private set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// One value for each clip field, in the same order as the fields above.
    /// </summary>
    public enum Music {
        Boss,
        Challenge,
        Credits,
        Egypt,
        Future,
        LevelEnd,
        Logo,
        Menu,
        Theme,
        Tutorial,
        Winter,
        Jungle
    }

    // Use this for initialization
    void Start () {
    }

    void Update () {

        // While in the Race scene or while the clock is still at zero, the wait stays pending and
        // the check repeats on the next frame.
        if (DefaultInjections.injector.GetInstance<IAppClockManager>().Time > 0 && menuMusicWait && SceneLoader.Current != SceneLoader.Scene.Race)
        {
            menuMusicWait = false;
            Play();
        }
    }

    #region Music Controllers
    public void Play ()
    {
    }

    public void PlayOnce()
    {
    }
    
    public void Stop ()
    {
    }

    public void Pause()
    {
    }

    public void RewardMute()
    {
    }

    public void RewardUnmute()
    {
    }

    public void MenuPause()
    {
    }

    public void SetMusic (Music music) {
    }

    public void SetMusic(AudioClip clip)
    {
    }
    
    public void Listen<T>(T e)
    {
    }
    #endregion
}
