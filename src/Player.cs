/*
 * Drives one of two characters from input axes whose names end in PlayerNR, moving it with a
 * CharacterController on a fixed z plane. Update handles walking, gravity, jumping, flying along a
 * hooked line and hanging at its end. LateUpdate aims the shoulder at the mouse or right stick and
 * fires the equipped Hook, and FixedUpdate pins z. The Hook calls back HookHit, StopGrappling and
 * PlayerHookGrab and also sets _playerPull, so grapple state is split between the two classes.
 * Dropping the gun spawns a pickup, and touching a pickup equips a hook again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public int PlayerNR = 1;

    public float Speed = 10.0f;
    public float JumpSpeed = 100.0f;
    public float GrapplingSpeed = 10.0f;

    public Vector3 HookOffset = new Vector3(0, 3, 0);

    public GameObject DropGunPrefab;
    public bool Fat;
    public bool MouseShoot;

    public AudioSource jumpSound;
    public AudioSource gunFireSound;
    public AudioSource gunReleaseSound;
    public AudioSource pickupHookSound;

    bool _grappling;
    bool _hanging;
    /// <summary>
    /// PlayerHookGrab sets this on a grabbed player, and Hook sets it on the grabbing one; in
    /// either case it blocks jumping and walking.
    /// </summary>
    public bool _playerPull;

    Animator _animator;

    CharacterController _controller;

    public GameObject PrefabHook;
    public GameObject PrefabHookModel;
    public Transform HandJoint;
    public Transform ShoulderJoint;

    GameObject _equipedHook;
    GameObject _equipedHookModel;
    Hook _hook;
    Camera _camera;

    Vector3 _hookPosition = new Vector3();
    Vector3 _grappigTarget = new Vector3();
    Vector3 _grapplingDirection = new Vector3();
    Vector3 _playerPullDirection = new Vector3();
    Vector3 _moveDirection = new Vector3();
    bool _Right = true;
    /// <summary>
    /// Starting at the cooldown value lets the first shot fire without waiting.
    /// </summary>
    float _timeSinceFire = Constants.fireTime;

    bool _firstRotationSinceGrab = true;
    Vector3 _firstRotation = new Vector3();

    bool _facingRight = true;
    bool _lastFrameFacingRight = true;

    private Hook _otherHook;
    private Player _otherPlayer;
    private float _initialZPos;
    private float _InitialZScale;

    void Awake() // When the script is awaken.
    {
        // Component order matters here: the jump, fire, release and pickup sounds must be the
        // first four AudioSources.
        AudioSource [] sources = GetComponents<AudioSource> ();
        jumpSound = sources[0];
        gunFireSound = sources[1];
        gunReleaseSound = sources[2];
        pickupHookSound = sources[3];
    }

    void Start()
    {
        _camera = FindObjectOfType<Camera>();
        _controller = GetComponent<CharacterController>();
        _animator = GetComponent<Animator>();

        _initialZPos = transform.position.z; // The default position of the player, to reset the z-axis movement.
        _InitialZScale = transform.localScale.z; // Used to flip the sprite movement.

// Reference from StackOverflow on how to find other players and check their type:
// https://stackoverflow.com/questions/33312443/identify-the-type-of-game-object-to-be-attracted-by-another-game-object-using-un

        // Used to reset grapplingspeed when the other player has been hit by the other character's grapple.
        GameObject[] comparePlayers = GameObject.FindGameObjectsWithTag("Player");
        // The other player is the first tagged Player with a different PlayerNR, so PlayerNR must
        // be assigned before Start runs.
        for (int i = 0; i < comparePlayers.Length; i++)
        {
            if (comparePlayers[i].GetComponent<Player>().PlayerNR != PlayerNR)
            {
                _otherPlayer = comparePlayers[i].GetComponent<Player>();
                break;
            }
        }
        if (_otherPlayer == null)
        {
            Debug.LogError("Couldn't find other player, make sure there are two players!");
        }
    }

    public void HookHit()
    {
        _grappling = true;
    }

    public void HookFail()
    {

    }

    public void PlayerHookGrab(Hook hook, Vector3 direction, bool pullOtherPlayer)
    {
        // The direction points from the grabbing player toward this one, and Update moves along
        // its negative.
        _playerPullDirection = direction;
        _otherHook = hook;
        _grappling = true;
        _playerPull = true;
        _hanging = false;
    }

    public void StopGrappling(bool hang)
    {
        _grappling = false;
        _playerPull = false;
        if (_hook)
        {
            _hook.StopGrappling();
        }
        // Hanging zeroes velocity and skips the walking and gravity block in Update, so the player
        // stays put until Jump or Drop is pressed.
        if (hang)
        {
            _moveDirection = new Vector3();
            _hanging = true;
        }

        gunReleaseSound.Play();
    }

    void Jump()
    {
        if (!Physics.Raycast(transform.position + HookOffset, Vector3.up, 0))
        {
            _moveDirection.y = 0;
            _moveDirection.y = JumpSpeed;

            jumpSound.Play();
            _animator.SetTrigger("JumpT");
        }
    }

    public bool IsHanging()
    {
        return _hanging;
    }

    public void EquipHook(bool pPlaySound)
    {
        if (_equipedHook == null)
        {
            // Spawned players equip silently, while pickups from the floor play the sound.
            if (pPlaySound)
            {
                pickupHookSound.Play();
            }

            _equipedHookModel = Instantiate(PrefabHookModel);
            _equipedHookModel.transform.parent = HandJoint;

            if (Fat)
            {
                _equipedHookModel.transform.localPosition = new Vector3(-5.1f, -91.7f, -65.2f);
                _equipedHookModel.transform.localRotation = Quaternion.Euler(30.908f, 1.458f, -159.2f);
            }
            else
            {
                _equipedHookModel.transform.localPosition = new Vector3(-91.4f, -49.1f, -129.3f);
                _equipedHookModel.transform.localRotation = Quaternion.Euler(-30.839f, -278.953f, -452.858f);
            }

            _equipedHookModel.transform.localScale = new Vector3(200, 200, 200);

            // The held model keeps only its looks; removing these stops it from falling under
            // physics or colliding with its holder.
            Destroy(_equipedHookModel.GetComponent<Rigidbody>());
            Destroy(_equipedHookModel.GetComponent<BoxCollider>());

            _equipedHook = Instantiate(PrefabHook);
            _equipedHook.transform.parent = transform;
            _equipedHook.transform.localPosition = new Vector3(HookOffset.x, HookOffset.y * 2, HookOffset.z);
            _equipedHook.transform.localRotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
            
            _equipedHook.transform.localScale = new Vector3(2, 2, 2);
            // LateUpdate fires _hook and Update follows it while grappling, so both rely on an
            // equipped hook.
            _hook = _equipedHook.GetComponentInChildren<Hook>();


        }
    }

    public void UnequipHook()
    {
        Destroy(_equipedHook);
        Destroy(_equipedHookModel);
        _equipedHook = null;
        _hook = null;
    }

    void DropHook()
    {
        // A gun cannot be dropped mid-grapple, while Update still reads _hook.Direction.
        if (!_grappling)
        {
            GameObject go = Instantiate(DropGunPrefab);
            go.transform.position = transform.position;

            if (_Right)
            {
                go.transform.position += new Vector3(2, 1, 0);
            }
            else
            {
                go.transform.position += new Vector3(-2, 1, 0);
            }

            // Facing right, the pickup appears at an offset of (+2, +1) and is thrown with a force
            // of (200, 200, 0); facing left, both x values are negated.
            go.GetComponent<Rigidbody>().AddForce((_Right ? new Vector3(1, 1, 0) : new Vector3(-1, 1, 0)) * 200);
            UnequipHook();

            pickupHookSound.Play();

        }
    }

    // Update is called once per frame
    void Update()
    {
        _animator.SetBool("OnGround", _controller.isGrounded);
        // Neither a grabbed player nor a pulling Fat player can jump.
        if (_controller.isGrounded && ! _playerPull && Input.GetButtonDown("Jump" + PlayerNR))
        {
            Jump();
        }

        if (!_grappling && !_hanging)
        {
            if (! _playerPull)
            {
                _moveDirection.x = Input.GetAxis("Horizontal" + PlayerNR) * Speed;
                _animator.SetBool("Walk", Mathf.Abs(Input.GetAxis("Horizontal" + PlayerNR)) > 0.1f && _controller.isGrounded);
            }
            else
            {
                _moveDirection.x = 0;
                _moveDirection.y = 0;
            }
            
            if (!_controller.isGrounded)
            {
                // Gravity here is four times 9.81, so at 0.02 seconds a frame the vertical speed
                // drops by about 0.78 each frame.
                _moveDirection.y -= 9.81f * 4 * Time.deltaTime;
            }
        }

        if (_grappling)
        {
            // While grappling, velocity is replaced outright by the line direction times
            // GrapplingSpeed. A grabbed player moves opposite its stored pull direction, which
            // carries it toward the grabber.
            _moveDirection = (_playerPull ? -_playerPullDirection : _hook.Direction) * GrapplingSpeed;

            RaycastHit hit;
            // Anything within one unit of the hook point ends the flight. When being pulled, the
            // grabber's hook is released as well; then the camera shakes and the player hangs.
            if (Physics.Raycast(transform.position + HookOffset, _playerPull ? -_playerPullDirection : _hook.Direction, out hit, 1.0f)) // More equal, more smooth
            {
                if (_playerPull)
                {
                    _otherHook.StopGrappling();
                }

                FollowCamera.Shake(0.17f);
                StopGrappling(true);
            }
        }
        // Clearing z velocity keeps movement on the play plane.
        _moveDirection.z = 0;
        _controller.Move(_moveDirection * Time.deltaTime);

        // The 0.1 threshold leaves facing unchanged when horizontal speed is near zero.
        if (_moveDirection.x > 0.1f)
        {
            _Right = true;
        }

        if (_moveDirection.x < -0.1f)
        {
            _Right = false;
        }
        var scaleCorrection = transform.localScale;

        // Flipping the sign of the local z scale mirrors the model toward the move direction, and
        // LateUpdate mirrors the aim to match.
        if (_Right) {
            scaleCorrection.z = _InitialZScale;
        }
        else if (! _Right) {
            scaleCorrection.z = -_InitialZScale;
        }

        transform.localScale = scaleCorrection; // Flips sprite on x-axis.

        if (_hanging)
        {
            // Jump ends hanging and also jumps, while Drop only lets go, so Drop never throws the
            // gun while hanging.
            if (Input.GetButtonDown("Jump" + PlayerNR))
            {
                _hanging = false;
                Jump();
            }

            if (Input.GetButtonDown("Drop" + PlayerNR))
            {
                _hanging = false;
            }

            _animator.SetBool("Hanging", _hanging);
        }
        else
        {
            if (Input.GetButtonDown("Drop" + PlayerNR) && _equipedHook != null)
            {
                DropHook();
            }
        }

        // Escape returns to the menu scene from any level.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("menumain");
        }
    }

    void LateUpdate()
    {
        // The cursor offset is measured from the player's screen position, so mouse aiming is
        // relative to the character.
        Vector3 screenPos = _camera.WorldToScreenPoint(transform.position);

        Vector3 maus = new Vector3(
            Input.mousePosition.x,
            Input.mousePosition.y,
            0);
        Vector3 mausDif = maus - screenPos;
        mausDif.z = 0;

        if (_equipedHook != null)
        {
            var hStickHor = Input.GetAxis("RStickHorizontal" + PlayerNR);
            var hStickVer = Input.GetAxis("RStickVertical" + PlayerNR);

            var direction = new Vector2();

            if (MouseShoot)
            {
                // Aim x is mirrored when facing left because the shoulder sits under the flipped z
                // scale.
                direction.x = (_Right ? 1 : -1) * mausDif.x;
                direction.y = -mausDif.y;
            }
            else
            {
                direction.x = (_Right ? 1 : -1) * hStickHor;
                direction.y = hStickVer;
            }

            float rot_z = Mathf.Atan2(direction.y, direction.x);

            // Hook rotations
            ShoulderJoint.localRotation = Quaternion.Euler(rot_z * Mathf.Rad2Deg - 90, 0, 0);

            _timeSinceFire += Time.deltaTime;
            // A shot needs the 1.5 second cooldown to have passed, no hook already active, no
            // grapple, ground underfoot and a Fire axis above 0.25.
            if (_timeSinceFire > Constants.fireTime && !_hook.Active && !_grappling && _controller.isGrounded && Input.GetAxis("Fire" + PlayerNR) > 0.25f)
            {
                if (_Right)
                {
                    // Mouse trace: facing right, direction is (dx, -dy), and this flip plus the
                    // negation below give (dx, dy). Facing left, (-dx, -dy) negates to (dx, dy).
                    // Either way the hook flies toward the cursor, and a stick gives (horizontal,
                    // -vertical) in both facings.
                    direction.x *= -1;
                }

                _hook.StartGrappling(_Right ? -direction.normalized : -direction.normalized);

                gunFireSound.Play();

                _timeSinceFire = 0.0f;
            }
        }
    }

    void FixedUpdate()
    {
        // Resetting z each physics step undoes any push off the play plane caused by collisions.
        Vector3 vectorPosition = transform.position;
        vectorPosition.z = _initialZPos;
        transform.position = vectorPosition;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Touching a dropped gun equips a hook and removes the pickup. EquipHook does nothing if a
        // hook is already held, but the pickup is still destroyed.
        DroppedGun dg = hit.gameObject.GetComponent<DroppedGun>();
        if (dg != null)
        {
            EquipHook(true);
            Destroy(dg.gameObject);
        }
    }

}
