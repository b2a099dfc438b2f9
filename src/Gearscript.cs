using UnityEngine;

public class Gearscript : MonoBehaviour {

    GameObject visibleGearRef;

    AudioSource pickupSound;

    public bool pickedUp;
    public bool finished;

    Player playerRef;

    // Use this for initialization
    void Awake()
    {
        // The visible gear is a separate object found by name. It needs the BoxCollider and
        // Rigidbody used at pickup.
        visibleGearRef = GameObject.Find("Gear");
        pickedUp = false;
        pickupSound = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (pickedUp == true && finished == false)
        {
            //moves the gear to the location of the player with an offset to show pickup
            Vector3 targetLoc = playerRef.transform.position;
            // Held 2.5 above the carrier and 0.2 further along z; both this object and the visible
            // gear move there.
            targetLoc.y = targetLoc.y + 2.5f;
            targetLoc.z = targetLoc.z + 0.2f;
            visibleGearRef.transform.position = targetLoc;
            gameObject.transform.position = targetLoc;
        }
    }

    //checks for the player when a collision event has occurred
    void OnTriggerEnter(Collider other)
    {
        // Only the first Player to enter takes the gear. Later entries are ignored while pickedUp
        // stays true.
        if (pickedUp == false && finished == false)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                playerRef = other.gameObject.GetComponent<Player>();
                pickedUp = true;
                pickupSound.Play();
                visibleGearRef.GetComponent<BoxCollider>().enabled = false;
                // Kinematic keeps physics from moving the gear away from the position set each
                // frame.
                visibleGearRef.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
    }
}
