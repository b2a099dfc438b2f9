/*
 * Sends a grappling hook out from its owning Player along a fixed direction, then reports what it
 * struck. A Hookable surface starts the owner's grapple. Another Player starts a pull, but only
 * when the owner is Fat. Anything else, or passing MaxLength, ends the shot. StartGrappling arms
 * the hook, Update advances and probes it each frame, and StopGrappling resets it, while the owner
 * reads Active and Direction to move itself. The rope is drawn by stretching this object's local y
 * scale and rotating it about z toward the tip.
 */
using UnityEngine;

public class Hook : MonoBehaviour
{
    public float HookSpeed = 1.0f;
    public float MaxLength = 10.0f;

    public bool Active;
    public Vector3 HookPosition;
    public Vector3 StartPosition;
    public Vector3 TargetPosition;
    public Vector3 Direction;

    private Player _player;
    private Material _material;

    private bool _hooking = false;
    private bool _playerPull = false;

    private float _hookTime = 0;
    private float _progress;

    private void Start()
    {
        // The Player is looked up two levels up, so the Hook must sit on a child of the object
        // that Player.EquipHook parents to the player.
        _player = transform.parent.parent.GetComponent<Player>();
        if (_player == null)
        {
            Debug.LogError("Couldn't find Player parent on Hook!");
        }

        _material = GetComponent<MeshRenderer>().material;
    }

    public void StartGrappling(Vector3 direction)
    {
        Active = true;
        _hooking = true;
        // The shot starts at the owner's hook point, and Update measures both travel and MaxLength
        // from this fixed point.
        StartPosition = _player.transform.position + _player.HookOffset;
        HookPosition = StartPosition;
        TargetPosition = Vector3.zero;
        Direction = direction;
    }

    public void StopGrappling()
    {
        Active = false;
        _playerPull = false;
        _player._playerPull = false;
        _progress = 0;
        _hookTime = 0;

        var scale = transform.localScale;
        scale.y = 0;
        transform.localScale = scale;

        transform.localPosition = Vector3.zero;
    }

    public bool IsPullingPlayer()
    {
        return _playerPull;
    }

    private void Update()
    {
        if (Active)
        {
            // Player.StopGrappling(false) calls back into StopGrappling here through its own hook
            // reference, so the hook is reset and the owner does not hang.
            if (Vector3.Distance(HookPosition, StartPosition) > MaxLength)
            {
                _player.StopGrappling(false);
                _player.HookFail();
                return;
            }
            Debug.DrawLine(HookPosition, HookPosition + Direction * 1.0f, Color.cyan, 5, false);
            RaycastHit hit;
            // The probe reaches only 0.5 units ahead of the tip. A hit leaves HookPosition where
            // it is and re-aims Direction from the owner's hook point to the hit point, which the
            // owner then follows.
            if (Physics.Raycast(HookPosition, Direction, out hit, 0.5f))
            {
                var other = hit.collider.gameObject;
                TargetPosition = hit.point;
                Direction = (TargetPosition - (_player.transform.position + _player.HookOffset)).normalized;

                // Hit fat player
                if (other)
                {
                    if (_player.Fat && other.tag == "Player")
                    {
                        var p = other.GetComponent<Player>();
                        _playerPull = true;
                        _player._playerPull = true;
                        // The direction points from this owner toward the grabbed player, and the
                        // grabbed player moves along its negative, so it is drawn toward this one.
                        p.PlayerHookGrab(this, (p.transform.position + _player.HookOffset - (_player.transform.position + _player.HookOffset)).normalized, true);
                    }
                    else if (other.tag == "Hookable")
                    {
                        _player.HookHit();
                    }
                    else
                    {
                        _player.HookFail();
                        StopGrappling();
                        return;
                    }
                }
            }
            else
            {
                // With HookSpeed 1 at 50 frames a second, _hookTime grows by 0.02 per frame. While
                // a player is being pulled it shrinks instead, drawing the tip back toward
                // StartPosition.
                _hookTime = _hookTime + (_playerPull ? -1 : 1) * Time.deltaTime * HookSpeed;
                HookPosition = StartPosition + Direction * _hookTime;
            }

            Vector3 difference = HookPosition - (_player.transform.position + _player.HookOffset);
            float dist = difference.magnitude;
            // The rope mesh lies along its local y axis, so 90 degrees are taken off the angle
            // from the x axis; a tip straight above gives 90 - 90 = 0.
            float rotZ = Mathf.Atan2(difference.y, difference.x);
            transform.rotation = Quaternion.Euler(0f, 0f, rotZ * Mathf.Rad2Deg - 90);

            var scale = transform.localScale;
            // A distance of 5 gives a y scale of 5 * 1.2 + 0.5 = 6.5, so the rope reaches a little
            // past the tip.
            scale.y = dist * 1.2f + 0.5f;
            transform.localScale = scale;

            _material.SetFloat("_Distance", dist);
        }
        // This is set every frame, even when inactive, so the material sees Active turn off as
        // soon as StopGrappling clears it.
        _material.SetInt("_Active", Active ? 1 : 0);
    }


}
