using UnityEngine;
using UnityEngine.PostProcessing;

public class FollowCamera : MonoBehaviour
{
    GameObject _parent;
    Camera _camera;

    GameObject[] _players;

    Vector3 _targetCamPos;

    PostProcessingBehaviour _postProcessing;

    // Distance along the z axis from the players
    public float ZoomFactor = 1.0f;
    public float MinDistance = 10.0f;
    public float MaxDistance = 25.0f;

    // the height we want the camera to be above the target
    public float YOffset = 3.0f;

    public float Damping = 1.0f; //How quickly the camera moves

    //Used for camera shake.
    private static float shake = 0;
    public float shakeAmount = 0.7f;
    private float _decreaseFactor = 1.0f;

    // Use this for initialization
    void Start()
    {
        // The camera's rotation should always be fixed, so we
        // need to create a child transform to hold it for us.

        _parent = new GameObject();
        _parent.name = "FollowCamera";
        // The new parent does the following. The camera's own local position carries only the
        // shake offset.
        transform.parent = _parent.transform;
        transform.localPosition = Vector3.zero;

        // Get a reference to this camera
        _camera = GetComponent<Camera>();

        // Get a reference to both players
        _players = GameObject.FindGameObjectsWithTag("Player");

        //Get post processing
        _postProcessing = GetComponent<PostProcessingBehaviour>();
    }

    //Used to start the shaking
    public static void Shake(float shake = 0.25f)
    {
        // shake is static, so one call shakes every FollowCamera at once.
        FollowCamera.shake = shake;
    }

    // Update is called once per frame
    void Update()
    {
        //Sets two vector posiitons from the players to be used to position the camera
        Vector3 jakePos = _players[0].transform.position;
        // Needs at least two Player-tagged objects found at Start; indexes 0 and 1 are whichever
        // came back first.
        Vector3 olliePos = _players[1].transform.position;

        //Calculates the average value between jake's position and ollie's position then stores that as targetCamPos
        Vector3 targetCamPos = (jakePos + olliePos) / 2.0f;

        float targetDistance = Vector3.Distance(jakePos, olliePos);

        //Uses the midpoint as the target and pulls back by the distance between the players
        _targetCamPos = targetCamPos;

        // z comes from the players' spread, not their midpoint. At 10 apart with defaults: -10 -
        // min(10, 25) = -20. z never goes below -35.
        _targetCamPos.z = -MinDistance - Mathf.Min(targetDistance * ZoomFactor, MaxDistance);

        // The -0.005 and +0.01 steps make the parent settle above the midpoint by
        // 0.005·YOffset·(1+t)/t, where t = Damping·deltaTime. Defaults at 60 fps give about 0.9.
        Vector3 parentTargetOffset = _parent.transform.position + new Vector3(0, -YOffset * 0.005f, 0);
        // Lerp clamps its factor, so Damping·deltaTime of 1 or more snaps to the target.
        parentTargetOffset = Vector3.Lerp(parentTargetOffset, _targetCamPos, Damping * Time.deltaTime);

        //Positions the camera based in a world position
        _parent.transform.position = parentTargetOffset + new Vector3(0, YOffset * 0.01f, 0);
         
        //testing code
        if (Input.GetKeyDown(KeyCode.T))
        {
            shake = 0.25f;
        }
        
        if (shake > 0)
        {
            // Relative to the parent, so shaking does not move the follow point. Radius scales
            // with what remains: 0.7 × 0.25 ≈ 0.18 at the start.
            transform.localPosition = Random.insideUnitSphere * shakeAmount * shake;
            // Falls by 1 per second, so the default 0.25 lasts about a quarter second.
            shake -= Time.deltaTime * _decreaseFactor;
        }
        else
        {
            shake = 0f;
        }
    }
}
