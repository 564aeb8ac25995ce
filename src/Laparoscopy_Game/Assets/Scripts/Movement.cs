/*
 * Moves the hand from the left-stick axes: Update samples input and feeds the animator the
 * velocity's local x, FixedUpdate sets the velocity, and MoveTo, used by HitCharge, moves it
 * through the physics body.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float _handSpeed;
    private Animator _anim;
    private Rigidbody2D _rb;
    private float _horizontal, _vertical;
    private Vector2 _movement;

    private void Start()
    {
        _anim = GetComponent<Animator>();
        _rb = GetComponent<Rigidbody2D>();
        // No gravity, so only the set velocity moves the body.
        _rb.gravityScale = 0;
    }

    private void Update()
    {
        _horizontal = Input.GetAxis("Horizontal");
        _vertical = Input.GetAxis("Vertical");

        _movement = new Vector2(_horizontal, _vertical);

        _anim.SetFloat("Horizontal", transform.InverseTransformDirection(_rb.velocity).x);
    }

    private void FixedUpdate()
    {
        _rb.velocity = _movement * _handSpeed;
    }

    public void MoveTo(Vector2 position)
    {
        _rb.MovePosition(position);
    }
}
