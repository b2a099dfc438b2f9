using UnityEngine;

public class ElevatorScript : MonoBehaviour
{
    ElevatorButtonScript buttonRef;
    AudioSource elevatorSound;

    bool liftAtTop;
    bool liftAtBottom;
    bool liftMovingUp;
    bool liftMovingDown;
    public float liftTopPos;
    public float liftBottomPos;

    //Finds the button's script in the scene and assigns variables
    void Start()
    {
        // Binds to the first object named Button, so every lift in the scene follows that same
        // button.
        buttonRef = GameObject.Find("Button").GetComponent<ElevatorButtonScript>();
        elevatorSound = GetComponent<AudioSource>();
        liftAtTop = false;
        liftAtBottom = false;
    }

    void FixedUpdate()
    {
        bool isButtonPressed = buttonRef.buttonPressed;
        // Read before moving, so the end checks use this step's start. A lift can pass an end by
        // one step: 2 × 0.02 = 0.04 at a 0.02 fixed step.
        float currentLiftPosition = transform.position.y;

        //Checks if the button is pressed to decide if the lift should go up or down
        if (isButtonPressed == true && currentLiftPosition < liftTopPos)
        {
            Vector3 moveLift = transform.position;
            // Moves at 2 units per second in either direction.
            moveLift.y += 2f * (Time.deltaTime);
            transform.position = moveLift;
            if (!elevatorSound.isPlaying)
            {
                elevatorSound.Play();
            }
        }
        if (isButtonPressed == false && currentLiftPosition > liftBottomPos)
        {
            Vector3 moveLift = transform.position;
            moveLift.y -= 2f * (Time.deltaTime);
            transform.position = moveLift;
            if (!elevatorSound.isPlaying)
            {
                elevatorSound.Play();
            }
        }
        //Stops sound loop when lift reaches either end
        if (currentLiftPosition <= liftBottomPos || currentLiftPosition >= liftTopPos)
        {
            // Checked against the position before this step, so the sound stops one step after an
            // end is reached.
            if (elevatorSound.isPlaying)
            {
                elevatorSound.Stop();
            }
        }
    }
}
