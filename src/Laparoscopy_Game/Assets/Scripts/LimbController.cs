/*
 * Models one limb in state 0 (intact sprite), 1 (broken sprite) or 2 (joint off, particles
 * played). HitLimb picks a transition from the hit force and changes the static
 * RepHandler.Reputation; ApplyForce pushes its body. A copy limb mirrors limbToCopy's state every
 * frame until a hit detaches it.
 */
using UnityEngine;
using FMODUnity;
[System.Serializable]
public class LimbController : MonoBehaviour
{
    public int limbState;
    public bool copyLimb;
    public LimbController limbToCopy;
    public string _audioClip;
    private FMOD.Studio.EventInstance _eventInstance;
    private SpriteHandler _sprite;
    private Rigidbody2D _rb;
    private HingeJoint2D _joint;

    public float forceToDestroy = 120;
    public float forceToBreak = 80;
    public int forceToHeal = 40;
    private float _forceMultiplier = 2.0f;
    
    private void Start()
    {
        _eventInstance = RuntimeManager.CreateInstance(_audioClip);
        _sprite = GetComponentInChildren<SpriteHandler>();
        _rb = GetComponent<Rigidbody2D>();
        _joint = GetComponent<HingeJoint2D>();
    }

    private void Update()
    {
        if (copyLimb == true)
        {
            limbState = limbToCopy.limbState;
            _sprite.SetState(limbState == 0 ? false : true);
        }
    }

    public void HitLimb(float force)
    {
        // Detaches at forceToDestroy from any state, or at forceToBreak on a broken limb, whatever
        // copyLimb is.
        if(force >= forceToDestroy || (force >= forceToBreak && limbState == 1))
        {
            copyLimb = false;

            gameObject.layer = 0;
            limbState = 2;
            _sprite.SetState(true);

            _joint.enabled = false;
            GetComponentInChildren<ParticleSystem>().Play();
            
            RepHandler.Reputation -= 0.15f;
            _eventInstance.start();
        }
        else
        if(copyLimb == false && force >= forceToBreak && limbState == 0)
        {
            limbState = 1;
            _sprite.SetState(true);

            RepHandler.Reputation -= 0.75f;
            _eventInstance.start();

        }
        else
        if (copyLimb == false && force >= forceToHeal && limbState == 1)
        {
            limbState = 0;
            _sprite.SetState(false);

            RepHandler.Reputation += 0.1f;
        }

        // Every hit costs 0.015, so a heal nets +0.085.
        RepHandler.Reputation -= 0.015f;
    }

    public void ApplyForce(Vector2 force)
    {
        _rb.AddForce(force * _forceMultiplier);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Removes the limb once it enters a "Bin"-tagged trigger.
        if(collision != null)
        if (collision.CompareTag("Bin"))
        {
            Destroy(gameObject);
        }
    }
}
