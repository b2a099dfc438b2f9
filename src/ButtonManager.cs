using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class ButtonManager : MonoBehaviour
{

    AudioSource buttonSound;
    RectTransform sprite1Transform;
    RectTransform sprite2Transform;

    // Use this for initialization
    void Start () {
        buttonSound = GetComponent<AudioSource>();

        //counts the connected joysticks
        int joystickNumber = 0;
        // The list may hold empty names, so only non-empty ones are counted.
        string[] joysticks = Input.GetJoystickNames();
        for (int i = 0; i < joysticks.Length; i++)
        {
            if (joysticks[i].Length > 0)
            {
                joystickNumber++;
            }
        }
        //alters text display if there are not enough connected controllers for two-player gameplay
        if (joystickNumber < 1)
        {
            // Runs only when no controller is named. One controller is enough to keep New Game
            // enabled.
            Button newGameButton = GameObject.Find("ButtonNewGame").GetComponent<Button>();
            // Disabling the Button stops clicks but leaves it drawn. Child 0 must hold the label
            // Text.
            newGameButton.enabled = false;
            Text newGameText = newGameButton.transform.GetChild(0).GetComponent<Text>();
            newGameText.text = "NO CONTROLLER FOUND";
        }
    }

    public void NewGameBtn()
    {     
        //sets the player to control Jake as default
        PersistentGameMgr.Instance.JakePlayerId = 1;
        PersistentGameMgr.Instance.OlliePlayerId = 2;
        PersistentGameMgr.Instance.playerUsesMouseKbd = 2;
        buttonSound.Play();
        SceneManager.LoadScene("menunewgame");
    }

    //plays the menu music and loads the given level
    public void ContinueBtn(string newGameLevel)
    {
        buttonSound.Play();
        PersistentGameMgr.Instance.PlayMenuMusic();
        SceneManager.LoadScene(newGameLevel);
    }

    public void BackBtn()
    {
        buttonSound.Play();
        SceneManager.LoadScene("menumain");
    }

    public void QuitGameBtn()
    {
        buttonSound.Play();
        Application.Quit();
    }

    public void SwitchInputBtn()
    {
        //assigns the sprites to variables
        sprite1Transform = GameObject.Find("JakeSprite").GetComponent<RectTransform>();
        sprite2Transform = GameObject.Find("OllieSprite").GetComponent<RectTransform>();

        buttonSound.Play();
        SwitchPlayerSprites();
        //checks which player is controlling who and swaps it over
        if (PersistentGameMgr.Instance.JakePlayerId == 1)
        {
            PersistentGameMgr.Instance.JakePlayerId = 2;
            PersistentGameMgr.Instance.OlliePlayerId = 1;
        }
        else
        {
            PersistentGameMgr.Instance.JakePlayerId = 1;
            PersistentGameMgr.Instance.OlliePlayerId = 2;
        }
    }

    //swaps the sprite positions on the button press for user experience
    void SwitchPlayerSprites()
    {
        // Assigning a Vector2 to a position sets z to 0, so both sprites lose their z.
        Vector2 pos1 = new Vector2(sprite1Transform.position.x, sprite1Transform.position.y);
        Vector2 pos2 = new Vector2(sprite2Transform.position.x, sprite2Transform.position.y);
        sprite2Transform.position = pos1;
        sprite1Transform.position = pos2;
    }
}
