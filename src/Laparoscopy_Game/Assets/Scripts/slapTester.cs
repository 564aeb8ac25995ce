/*
 * Debug tool that draws a green line between two points and, on _slapKey, casts a ray from
 * StartingPoint toward EndPoint, passing a draining force through each limb hit the way HitCharge
 * does.
 */
using UnityEngine;

public class slapTester : MonoBehaviour
{
    public Vector2 StartingPoint, EndPoint;
    public float force;
    public KeyCode _slapKey;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawLine(StartingPoint, EndPoint, Color.green);

        if (Input.GetKeyDown(_slapKey))
        {
            // A local copy, so draining it leaves the inspector value unchanged for the next
            // press.
            float force = this.force;
            Vector2 direction = EndPoint - StartingPoint;
            // No distance is given, so the ray runs on past EndPoint.
            RaycastHit2D[] hit = Physics2D.RaycastAll(StartingPoint, direction);

            for (int i = 0; i < hit.Length; i++)
            {
                LimbController _limb = hit[i].transform.gameObject.GetComponent<LimbController>();
                if (_limb != null)
                {
                    _limb.HitLimb(force);

                    if (force > 0)
                        _limb.ApplyForce(direction.normalized * force);

                    if (_limb.limbState == 0)
                        force -= _limb.forceToDestroy;
                    else
                        force -= _limb.forceToBreak;
                }
            }
        }
    }
}
