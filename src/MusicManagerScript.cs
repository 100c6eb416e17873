using System;
/// <summary>
/// Plays per-scene music chosen by scene-name prefix while the Music pref is "On", and persists
/// across scenes. CheckToPlay runs at start, on option change, after each load, and at round end
/// with a menu name so menu music plays. It keeps a matching clip that is already playing, swaps in
/// a new clip otherwise, and defers playback during a load into gameplay until Update sees loading
/// finish.
/// </summary>
public class MusicManagerScript : UnityEngine.MonoBehaviour
{
    [Serializable]
    public class LevelMusicInfo
    {
        public string m_LoadedLevelPrefix;
        public UnityEngine.AudioClip m_MusicClip;
    }
    public MusicManagerScript.LevelMusicInfo[] m_LevelMusicList;
    private bool m_WaitingForLoad;
    private void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
        Messenger.AddListener("optioncycleDogPile_Pref_Music", new Callback(this.OnOptionChanged));
        Messenger<bool>.AddListener("roundend", new Callback<bool>(this.OnRoundEnd));
        this.CheckToPlay(UnityEngine.Application.loadedLevelName);
    }
    private void OnOptionChanged()
    {
        this.CheckToPlay(UnityEngine.Application.loadedLevelName);
    }
    private void OnRoundEnd(bool success)
    {
        this.CheckToPlay("DogPile_Menu");
    }
    private void CheckToPlay(string levelName)
    {
        bool musicFound = false;
        // Any value other than "On" leaves musicFound false, which stops the audio below.
        if (UnityEngine.PlayerPrefs.GetString("DogPile_Pref_Music") == "On")
        {
            foreach (MusicManagerScript.LevelMusicInfo levelMusicInfo in this.m_LevelMusicList)
            {
                if (levelName.IndexOf(levelMusicInfo.m_LoadedLevelPrefix) != -1)
                {
                    // The first matching entry decides: if its clip is already playing it
                    // continues without a restart.
                    if (levelMusicInfo.m_MusicClip == base.audio.clip && base.audio.isPlaying)
                    {
                        musicFound = true;
                        break;
                    }
                    if (levelMusicInfo.m_MusicClip != base.audio.clip || !base.audio.isPlaying)
                    {
                        base.audio.clip = levelMusicInfo.m_MusicClip;
                        // While loading into a non-menu scene, the music is stopped now and Update
                        // starts it once loading ends.
                        if (UnityEngine.Application.isLoadingLevel && levelName.IndexOf("DogPile_Menu") == -1)
                        {
                            this.m_WaitingForLoad = true;
                        }
                        else
                        {
                            base.audio.Play();
                        }
                        musicFound = true;
                        break;
                    }
                }
            }
        }
        // Audio stops both while playback is deferred and when no entry matched the name.
        if (this.m_WaitingForLoad || !musicFound)
        {
            base.audio.Stop();
        }
    }
    private void OnLevelWasLoaded(int levelIndex)
    {
        this.CheckToPlay(UnityEngine.Application.loadedLevelName);
    }
    private void Update()
    {
        if (this.m_WaitingForLoad && !UnityEngine.Application.isLoadingLevel)
        {
            base.audio.Play();
            this.m_WaitingForLoad = false;
        }
    }
}
