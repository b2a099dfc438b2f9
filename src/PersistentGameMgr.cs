/*
 * Keeps one music and player-setup object alive across scene loads. The first instance to run
 * Start becomes Instance and persists, and any later copy destroys itself. Spawn reads the player
 * ids and the mouse-keyboard id stored here, and the Play methods switch between the game track
 * and the menu track.
 */
using UnityEngine;

public class PersistentGameMgr : MonoBehaviour {
    public static PersistentGameMgr Instance { get; private set; }

    public int JakePlayerId;
    public int OlliePlayerId;
    public int playerUsesMouseKbd;

    private AudioSource gameMusic, menuMusic;

    // Use this for initialization
    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);

            // This object needs at least two AudioSources, with game music first and menu music
            // second.
            AudioSource[] sources = GetComponents<AudioSource>();
            gameMusic = sources[0];
            menuMusic = sources[1];
            DontDestroyOnLoad(gameMusic);
            DontDestroyOnLoad(menuMusic);
        }
        else
        {
            DestroyObject(this.gameObject);
        }
    }

    public void PlayGameMusic()
    {
        if (menuMusic.isPlaying)
            menuMusic.Stop();

        // Returning when the track is already playing keeps repeated calls, such as one per scene,
        // from restarting it.
        if (gameMusic.isPlaying)
            return;

        gameMusic.Play();
    }

    public void PlayMenuMusic()
    {
        if (gameMusic.isPlaying)
            gameMusic.Stop();

        if (menuMusic.isPlaying)
            return;

        menuMusic.Play();
    }

    public void StopMusic()
    {
        if (menuMusic.isPlaying)
            menuMusic.Stop();

        if (gameMusic.isPlaying)
            gameMusic.Stop();
    }
}
