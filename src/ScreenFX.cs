/*
 * Passes the camera image through a full-screen material each frame and feeds it a bell effect's
 * screen position, elapsed time and aspect ratio.
 */
using UnityEngine;

public class ScreenFX : MonoBehaviour {

    public Material MatScreenFX;

    /// <summary>
    /// These are static, so Bell needs no instance and resets one timer shared by every ScreenFX.
    /// </summary>
    static float bellTime = 10.0f;
    static Vector2 bellPos;
    public static void Bell(Vector2 bellPos) {
        bellTime = 0.0f;
        ScreenFX.bellPos = bellPos;
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.B))
        {
            GetComponent<AudioSource>().Play();
            Bell(new Vector2(0.35f, 1.5f));
        }


        bellTime += Time.deltaTime;

        MatScreenFX.SetVector("_BellPos", bellPos);
        MatScreenFX.SetFloat("_BellTime", bellTime);
        // The float cast avoids integer division: 1920 by 1080 gives about 1.78 rather than 1.
        MatScreenFX.SetFloat("_Aspect", (float)Screen.width / Screen.height);
    }


    void OnRenderImage(RenderTexture src, RenderTexture dest) {

        Graphics.Blit(src, dest, MatScreenFX);

    }

}
