using UnityEngine;

/// <summary>
/// Singleton kept from scene to scene, like PlayerManager, that plays the battle or the idle music.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip battleMusic;
    [SerializeField] private AudioClip idleMusic;

    private void Awake()
    {
        // A later copy destroys itself, so the music plays on across scenes.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayBattleMusic()
    {
        Play(battleMusic);
    }

    public void PlayIdleMusic()
    {
        Play(idleMusic);
    }

    private void Play(AudioClip music)
    {
        audioSource.clip = music;
        audioSource.Play();
    }
}
