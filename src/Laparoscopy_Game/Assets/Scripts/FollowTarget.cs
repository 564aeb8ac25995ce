/*
 * Holds the object at its starting offset from a target transform, moving through the Rigidbody2D
 * when there is one.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    private Vector3 _offset;
    private Rigidbody2D _rb;
    private Transform _target;

    void Start()
    {
        // SetTarget must have been called before Start, or _target is null here.
        _offset = transform.position - _target.position;
        _rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if(_rb != null)
        {
            _rb.MovePosition(_target.position + _offset);
        }
        else
        {
            transform.position = _target.position + _offset;
        }

    }

    public void SetTarget(Transform target)
    {
        _target = target;
    }
}
