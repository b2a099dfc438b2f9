/*
 * Creates a player from a prefab at this spawn's transform during Awake and configures it. With no
 * PersistentGameMgr, PlayerNR and mouse control come from the inspector fields; otherwise they
 * come from the manager's per-character ids. The spawn may also hand the player a hook and set the
 * Fat flag.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    public GameObject player;

    // NOTE:
    // player 1 is Jake
    // player 2 is Ollie
    public int playerID;
    public bool SpawnGun;
    public bool lovesBurgers;
    public bool mouseShoot;

    // Use this for initialization
    void Awake()
    {
        // Instantiate runs the Player's Awake at once but its Start later, so the PlayerNR set
        // below is in place when Player.Start searches for the other player.
        GameObject go = Instantiate(player, transform.position, transform.rotation);
        if(PersistentGameMgr.Instance == null)
        {
            go.GetComponent<Player>().PlayerNR = playerID;
            if (mouseShoot){
                go.GetComponent<Player>().MouseShoot = true;
            }
        }
        else
        {
            // Unity names an instance after its prefab with a (Clone) suffix, so the manager id is
            // chosen by which character prefab was spawned.
            if (go.GetComponent<Player>().name == "Jake(Clone)")
            {
                playerID = PersistentGameMgr.Instance.JakePlayerId;
            }
            if (go.GetComponent<Player>().name == "Ollie(Clone)")
            {
                playerID = PersistentGameMgr.Instance.OlliePlayerId;
            }
            go.GetComponent<Player>().PlayerNR = playerID;
            // Only the player whose id matches the manager's mouse-keyboard id aims with the
            // mouse.
            if(playerID == PersistentGameMgr.Instance.playerUsesMouseKbd)
            {
                go.GetComponent<Player>().MouseShoot = true;
            }
        }
        if (SpawnGun)
        {
            go.GetComponent<Player>().EquipHook(false);
        }
        if (lovesBurgers)
        {
            go.GetComponent<Player>().Fat = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
