/*
 * Sets buttonPressed when a Player-tagged collider enters this trigger and clears it when one
 * exits, for other scripts to poll.
 */
using UnityEngine;

public class ElevatorButtonScript : MonoBehaviour
{
    public bool buttonPressed;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            buttonPressed = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            buttonPressed = false;
        }
    }
}
