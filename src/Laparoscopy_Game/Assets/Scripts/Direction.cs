/*
 * Turns the object about Z to point along the right stick (Horizontal2/Vertical2) whenever either
 * axis is past _joystickTolerance, so it keeps its last heading when the stick is released.
 */
using UnityEngine;

public class Direction : MonoBehaviour




{
    public float _joystickTolerance, _offset;
    private float _joyDirectionHor, _joyDirectionVer, _angle;
    private Vector2 _direction;

    private void Start()
    {
    }

    void Update()
    {
        _joyDirectionHor = Input.GetAxis("Horizontal2");	
        _joyDirectionVer = Input.GetAxis("Vertical2");

        _direction = new Vector2(_joyDirectionHor, _joyDirectionVer);

        if (_joyDirectionHor > _joystickTolerance || 

            _joyDirectionHor < -_joystickTolerance ||

            _joyDirectionVer > _joystickTolerance || 

            _joyDirectionVer < -_joystickTolerance)
        {

            // Atan2(-x, y) is 0 for straight up; e.g. stick right (1,0) gives -90° before _offset
            // is added.
            _angle = Mathf.Atan2(-_joyDirectionHor, _joyDirectionVer);
            transform.rotation = Quaternion.Euler(0, 0, (_angle) * 180 / Mathf.PI + _offset); 

        }

    }
}
