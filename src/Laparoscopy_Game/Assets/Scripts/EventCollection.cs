/*
 * Runs the patient cycle: ClearRoom, called from SignHandler.BreakSign, starts the scooping and
 * ClearRoom animations and destroys the current patient, and NewPatient spawns a random prefab
 * from _patients that follows this object and plays MoveIn.
 */
using UnityEngine;

public class EventCollection : MonoBehaviour
{
    public FollowTarget _characterMove;
    public Animator _wifeAnim;
    public GameObject[] _patients;
    private Animator _anim;

    void Start()
    {
        Cursor.visible = false;

        _anim = GetComponent<Animator>();
    }

    public void StopCharacter()
    {
        _characterMove.enabled = false;
    }

    public void ClearRoom()
    {
        _wifeAnim.SetBool("Scooping", true);
        _anim.Play("ClearRoom");

        // Detaching first keeps the child objects in the scene when the patient root is destroyed.
        _characterMove.gameObject.transform.DetachChildren();
        Destroy(_characterMove.gameObject);
    }

    public void NewPatient()
    {
        GameObject newGameObject = Instantiate(_patients[Random.Range(0, _patients.Length)]);
        // FollowTarget.Start reads _target, so the target has to be set here before the new
        // object's first frame.
        newGameObject.GetComponent<FollowTarget>().SetTarget(transform);
        _characterMove = newGameObject.GetComponent<FollowTarget>();

        _wifeAnim.SetBool("Scooping", false);

        _anim.Play("MoveIn");
    }
}
