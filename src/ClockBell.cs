using System;
using UnityEngine;

public class ClockBell : MonoBehaviour
{
    AudioSource audioSource;

    //The minimum delay between bells
    public float MinTime = 20f;
    //The added random delay between bells: (MinTime, MinTime+RandVariety).
    public float RandVariety = 20f;
    //The position in the screen that the bell will make the background ripple from.
    public Vector2 BellPosition = new Vector2(0.3f, 1.5f);

    float countdown;

	// Use this for initialization
	void Start ()
    {
        audioSource = GetComponent<AudioSource>();
        countdown = GetNextBellTime();
    }
    
    float GetNextBellTime()
    {
        // Random.value spans 0 to 1, so each gap lies in [MinTime, MinTime+RandVariety]: 20 to 40
        // seconds with the defaults.
        return MinTime + UnityEngine.Random.value * RandVariety;
    }

	// Update is called once per frame
	void Update ()
    {
        countdown -= Time.deltaTime;
        // Rings at most once per frame. Any time the countdown overshoots zero is dropped, not
        // carried into the next gap.
        if (countdown <0)
        {
            audioSource.Play();
            ScreenFX.Bell(BellPosition);
            countdown = GetNextBellTime();
        }
    }
}
