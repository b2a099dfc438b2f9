/*
 * Each physics step reloads the scene named levelName if either of the first two Player-tagged
 * objects leaves the vertical band from deathMinY to deathMaxY.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DieConditions : MonoBehaviour
{
    public float deathMinY;
    public float deathMaxY;
    public string levelName;

    void FixedUpdate()
    {
        GameObject[] player = GameObject.FindGameObjectsWithTag("Player");

        GameObject player1 = player[0];
        GameObject player2 = player[1];

        bool death = false;

        // The comparisons are strict, so a height exactly on either limit is survived, and any one
        // of the four checks triggers the reload.
        if (player1.transform.position.y < deathMinY)
        {
            death = true;
        }
        if (player1.transform.position.y > deathMaxY)
        {
            death = true;
        }
        if (player2.transform.position.y < deathMinY)
        {
            death = true;
        }
        if (player2.transform.position.y > deathMaxY)
        {
            death = true;
        }

        if (death == true)
        {
            SceneManager.LoadScene(levelName);
        }
    }

}
