using UnityEngine;

/// <summary>
/// Plays the music track and the game's sounds at the volumes chosen in Options. The statics do
/// nothing until Initialize has run, since Options plays and refreshes before the loader gets here.
/// </summary>
public class AudioController : MonoBehaviour
{
    private static AudioController instance;

    [SerializeField] private AudioSource track;
    // An array, not a List: AudioObject is a struct, and Initialize must run on the stored element.
    [SerializeField] private AudioObject[] sounds;

    public static AudioController Instance { get => instance; set => instance = value; }
    public AudioSource Track { get => track; set => track = value; }
    public AudioObject[] Sounds { get => sounds; set => sounds = value; }

    public void Initialize()
    {
        DontDestroyOnLoad(gameObject);

        for (int i = 0; i < Sounds.Length; i++)
        {
            Sounds[i].Initialize();
        }

        Instance = this;
        Refresh();
        Track.Play();

        LoaderController.Instance.AudioReady = true;
    }

    /// <summary>
    /// Plays the source of that key at its base volume times the sound volume.
    /// </summary>
    public static void PlaySound(AudioKey key)
    {
        if (Instance == null)
            return;

        for (int i = 0; i < Instance.Sounds.Length; i++)
        {
            if (Instance.Sounds[i].Key == key)
            {
                Instance.Sounds[i].Source.volume = Instance.Sounds[i].Volume * Options.Instance.SoundVolume;
                Instance.Sounds[i].Source.Play();
            }
        }
    }

    public static void PauseTrack()
    {
        if (Instance != null)
            Instance.Track.Pause();
    }

    public static void ResumeTrack()
    {
        if (Instance != null)
            Instance.Track.UnPause();
    }

    public static void Refresh()
    {
        if (Instance == null)
            return;

        Instance.Track.volume = Options.Instance.MusicVolume;
        for (int i = 0; i < Instance.Sounds.Length; i++)
        {
            Instance.Sounds[i].Source.volume = Instance.Sounds[i].Volume * Options.Instance.SoundVolume;
        }
    }
}
