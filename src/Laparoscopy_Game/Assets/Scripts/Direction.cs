using UnityEngine;

public partial class Direction : MonoBehaviour




{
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

            _angle = Mathf.Atan2(-_joyDirectionHor, _joyDirectionVer);
            transform.rotation = Quaternion.Euler(0, 0, (_angle) * 180 / Mathf.PI + _offset); 

        }

    }
}
