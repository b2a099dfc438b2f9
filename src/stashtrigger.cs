using UnityEngine;

public class stashtrigger : MonoBehaviour {
    /*
     * This script has three purposes:
     * 1. Disables invisibility when the gear, which unlocks ones stash, has been found, and makes it visible.
     * 2. Releases the gear and allows it to be used in the 3rd level.
     * 3. Removes an annoying detector block and only plays ONE sound when the gear has been picked up.
     */

    private Gearscript gearRef;
    private GameObject visibleGearRef;   // This is the gear that is visible from the start. It acts as a decoration, as well as gives the player feedback.
    private GameObject doorBlockRef;     // This is the door that is lifted, unlocking the players stash when the gear is picked up.

    private AudioSource dropSound;       // Following sounds will only be called if respective conditions have been met.
    private AudioSource blockRaiseSound;

    private bool removingBlock;          // Used to determine if the Update()-function should be operating this function.
    private bool blockGone;              // This is to check if it already been moved.

    void Awake ()
    {
        gearRef = GameObject.Find("GearTrigger").GetComponent<Gearscript>();
        visibleGearRef = GameObject.Find("Gear");
        doorBlockRef = GameObject.Find("Doorblock");

        AudioSource[] sources = GetComponents<AudioSource>();
        dropSound = sources[0];
        blockRaiseSound = sources[1];

        removingBlock = false;
        blockGone = false;
    }
	
	void Update ()
    {
        /* 
         * This is to move the door to unlock ones stash.
         */

        if (removingBlock)
        {

            if (!blockRaiseSound.isPlaying)
            {
                blockRaiseSound.Play();
            }

            Vector3 currentBlockPos = doorBlockRef.transform.position;
            if (currentBlockPos.y < 10.5f)
            {
                currentBlockPos.y += 0.7f * Time.deltaTime;
                doorBlockRef.transform.position = currentBlockPos;
            }
            else
            {
                blockGone = true;
                removingBlock = false;
                blockRaiseSound.Stop();
            }
        }    
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "GearTrigger") {
            gearRef.pickedUp = false;
            gearRef.finished = true;
            visibleGearRef.transform.Rotate(new Vector3(-90, 0, 0));

            dropSound.Play();

            visibleGearRef.GetComponent<BoxCollider>().enabled = true;
            visibleGearRef.GetComponent<Rigidbody>().isKinematic = false;

            if (!blockGone)
            {
                removingBlock = true;
            }
        }
    }
}
