/*
 * Runs the sign that ends a patient's turn. It starts broken and plays Appear once _resetTime has
 * passed since the last break. BreakSign works only while the sign stands: it makes both halves
 * dynamic, flings them apart and calls EventCollection.ClearRoom. ResetSign replaces the halves
 * with new copies of the part prefabs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SignHandler : MonoBehaviour
{
    public Rigidbody2D _rbSign1, _rbSign2;
    public EventCollection _event;
    public GameObject _part1, _part2;
    private Animator _anim;
    private float _prevTime;

    public float _resetTime = 12;
    private bool _broken = true;

    private void Start()
    {
        _anim = GetComponent<Animator>();
        // Backdating by 7 s brings the first Appear after _resetTime - 7 s, 5 s with the default
        // 12.
        _prevTime = Time.time - 7;
    }

    private void Update()
    {
        if (_broken && Time.time > _prevTime + _resetTime)
        {
            _broken = false;
            _anim.Play("Appear");
        }
    }

    public void BreakSign(Vector3 force)
    {
        if (_broken == false)
        {
            _broken = true;
            _prevTime = Time.time;

            _rbSign1.bodyType = RigidbodyType2D.Dynamic;
            _rbSign2.bodyType = RigidbodyType2D.Dynamic;

            // Halves fly apart sideways with force magnitude plus 5, each also taking half the hit
            // force.
            _rbSign1.AddForce(-transform.right * (force.magnitude + 5) + force / 2);
            _rbSign2.AddForce(transform.right * (force.magnitude + 5) + force / 2);

            _event.ClearRoom();
        }
    }

    public void ResetSign()
    {
        
          if(_rbSign1 != null && _rbSign2 != null)
            {
            Destroy(_rbSign1.gameObject);
            Destroy(_rbSign2.gameObject);
        }


        _rbSign1 = Instantiate(_part1, transform).GetComponent<Rigidbody2D>();
        _rbSign2 = Instantiate(_part2, transform).GetComponent<Rigidbody2D>();


    }
}
