using UnityEngine;

public class pickupjewels : MonoBehaviour {
    /*
     * Works in tandem with the wincondition-script, which ensures both players are present, whereas
     * this script acts as a proxy for pickup and animations.
     */

    bool blocksFalling;

    public AudioSource pickupJewelsSound;
    public AudioSource alarmSound;

    private GameObject winCondition;
    private GameObject alarmLight1;
    private GameObject alarmLight2;
    private GameObject cageRef;
    private GameObject doorblockRef;

    void Awake () {
        AudioSource[] sources = GetComponents<AudioSource>();
        pickupJewelsSound = sources[0];
        alarmSound = sources[1];

        cageRef = GameObject.Find("Cage");
        doorblockRef = GameObject.Find("Doorblock");
        winCondition = GameObject.Find("WinCondition");
        alarmLight1 = GameObject.Find("AlarmLight1");
        alarmLight2 = GameObject.Find("AlarmLight2");

        winCondition.SetActive(false);
        alarmLight1.SetActive(false);
        alarmLight2.SetActive(false);

        blocksFalling = false; // To check if the blocks should fall (used in the update-function).
    }

    void Update () {
        if(blocksFalling)
        {
            Vector3 cageBlockCurrent = cageRef.transform.position;
            if(cageBlockCurrent.y > 2.7f)
            {
                cageBlockCurrent.y -= 5 * Time.deltaTime;
            }
            cageRef.transform.position = cageBlockCurrent;

            Vector3 doorBlockCurrent = doorblockRef.transform.position;
            if (doorBlockCurrent.y > 1.8)
            {
                doorBlockCurrent.y -= 1.75f * Time.deltaTime;
            }
            doorblockRef.transform.position = doorBlockCurrent;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player")) // Confirm that the jewels have been picked up.
        {
            winCondition.SetActive(true);
            alarmLight1.SetActive(true);
            alarmLight2.SetActive(true);

            blocksFalling = true;

            pickupJewelsSound.Play();
            alarmSound.Play();

            gameObject.GetComponent<MeshRenderer>().enabled = false;  // Make the jewels/diamonds invisible.
            gameObject.GetComponent<BoxCollider>().enabled = false;   // Disable collision on the jewels (so not too see disappear).
        }
    }
}
