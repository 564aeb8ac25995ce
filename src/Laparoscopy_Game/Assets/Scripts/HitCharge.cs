/*
 * Runs the slap. While the right stick is held past 0.5 on either axis, the hit area is shown and
 * a charge force swings between 0 and _maxForce. Pressing Fire1 while charging plays the sound and
 * Slap animation, lunges the hand through Movement.MoveTo, and raycasts along the hit area's down
 * direction. Each limb hit in turn takes the remaining force and lowers it by a threshold, so
 * force drains through stacked limbs, while "Sign" objects are broken through SignHandler or
 * StartButton. Every frame, sprites under the ray are tinted through SpriteHandler.Visualize.
 */
using UnityEngine;
using FMODUnity;

public class HitCharge : MonoBehaviour
{
    public string _audioClip;
    public Transform _hitArea;
    public float _hitSize, _chargeSpeed, _maxForce;
    private FMOD.Studio.EventInstance _eventInstance;
    private Animator _anim;
    private bool _isCharging;
    private float _force;

    void Start()
    {
        _eventInstance = RuntimeManager.CreateInstance(_audioClip);
        _anim = GetComponent<Animator>();
    }

    void Update()
    {
        RaycastHit2D[] hit = Physics2D.RaycastAll(_hitArea.position, -_hitArea.up, _hitSize);

        // Visual debug information.
        for (int i = 0; i < hit.Length; i++)
        {
            SpriteHandler _debug = hit[i].transform.gameObject.GetComponentInChildren<SpriteHandler>();
            if(_debug != null)
                _debug.Visualize();
        }

        float horizontal = Input.GetAxis("Horizontal2");
        float vertical = Input.GetAxis("Vertical2");

        // Right joystick charge.
        if (horizontal > 0.5f || horizontal < -0.5f || vertical > 0.5f || vertical < -0.5f)
        {
            _isCharging = true;
            // Folds the sine into 0..max: e.g. max 100 and sine 0.6 gives 60, negated to -60, plus
            // 100 is 40; it peaks at max whenever the sine crosses zero.
            _force = Mathf.Sin(Time.time * _chargeSpeed) * _maxForce;
            if (_force > 0)
                _force = -_force;
            _force += _maxForce;

            _hitArea.gameObject.SetActive(true);
        }
        else
        {
            _hitArea.gameObject.SetActive(false);
            _isCharging = false;
        }

        _anim.SetBool("IsCharging", _isCharging);
        // Sent as a 0..1 fraction of _maxForce.
        _anim.SetFloat("Force", _force / _maxForce);

        // Actual slap.
        if (Input.GetButtonDown("Fire1") && _isCharging == true)
        {
            RaycastHit2D[] hitArray = Physics2D.RaycastAll(_hitArea.position, -_hitArea.up, _hitSize);

            _anim.SetBool("Slap", true);
            _eventInstance.start();

            // Lunges the hand twice the ray length along the slap direction.
            GetComponent<Movement>().MoveTo(transform.position + (-_hitArea.up * _hitSize * 2));

            // Send force to surrounding limbs.
            for (int i = 0; i < hitArray.Length; i++)
            {
                LimbController _limb = hitArray[i].transform.gameObject.GetComponent<LimbController>();
                if (_limb != null)
                {
                    _limb.HitLimb(_force);

                    // Earlier limbs can drain the force below zero; only a positive remainder
                    // pushes a body.
                    if (_force > 0)
                        _limb.ApplyForce(-_hitArea.up * _force);

                    // limbState is read after HitLimb, so a limb just broken or detached subtracts
                    // forceToBreak; e.g. 150 into a healthy limb (destroy 120) detaches it and
                    // leaves 150 - 80 = 70.
                    if (_limb.limbState == 0)
                        _force -= _limb.forceToDestroy;
                    else
                        _force -= _limb.forceToBreak;
                }
                else
                if (hitArray[i].transform.gameObject.CompareTag("Sign"))
                {
                    SignHandler _sign = hitArray[i].transform.gameObject.GetComponent<SignHandler>();
                    if(_sign != null)
                    {
                        if (_force > 0)
                            _sign.BreakSign(-_hitArea.up * _force);
                    }
                    else
                    if(_sign == null)
                    {
                        // "Sign" objects without a SignHandler go to StartButton.BreakSign
                        // instead.
                        if (_force > 0)
                            hitArray[i].transform.gameObject.GetComponent<StartButton>().BreakSign(-_hitArea.up * _force);
                    }
                    
                }
            }

            // Next frame recomputes this from the stick.
            _isCharging = false;
        }
    }
}
