/*
 * Ends a level once both players stand in this trigger together. Enter and exit events set a flag
 * for each player by PlayerNR. FixedUpdate then plays the level-done sound and loads nextLevelName
 * shortly before that sound ends; in the intro scene it instead switches to game music and loads
 * at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class wincondition : MonoBehaviour {

    /// <summary>
    /// These flags are static, so every wincondition shares them, and Start resets them so values
    /// from an earlier scene do not carry over.
    /// </summary>
    static bool player1met = false;
    static bool player2met = false;
    static bool levelFinished = false;

    public AudioSource levelDone;

    public static float startTime;
    public string nextLevelName;

    void Start ()
    {
        player1met = false;
        player2met = false;
        startTime = 0;
        levelFinished = false;
        levelDone = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        string currentLevel = SceneManager.GetActiveScene().name;
        if (currentLevel != "intro")
        {
            // This object needs an AudioSource with a clip.
            float durr = levelDone.clip.length;
            // The next level loads one second before the clip ends: with a 4 second clip and both
            // players inside at time 20, loading starts once Time.time reaches 23.
            if (levelFinished && Time.time >= startTime + durr - 1.0f)
            {
                SceneManager.LoadScene(nextLevelName);
            }

            if (player1met && player2met)
            {
                // startTime is taken only on the first step both players are present, so later
                // steps do not push the load back. Once levelFinished is set, the load still
                // happens even if a player walks out.
                if (!levelFinished)
                {
                    levelFinished = true;
                    startTime = Time.time;
                }
                if (!levelDone.isPlaying)
                {
                    levelDone.Play();
                }
            }
        }
        else
        {
            if (player1met && player2met)
            {
                PersistentGameMgr.Instance.PlayGameMusic();
                SceneManager.LoadScene(nextLevelName);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Player pl = other.GetComponent<Player>();
            // Only PlayerNR 1 and 2 are counted; any other number is ignored.
            if (pl.PlayerNR == 1)
            {
                player1met = true;
            }
            if (pl.PlayerNR == 2)
            {
                player2met = true;
            }
        }
    }

    /// <summary>
    /// Leaving clears that player's flag, so both players must be inside at the same time.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Player pl = other.GetComponent<Player>();
            if (pl.PlayerNR == 1)
            {
                player1met = false;
            }
            if (pl.PlayerNR == 2)
            {
                player2met = false;
            }
        }
    }
}
