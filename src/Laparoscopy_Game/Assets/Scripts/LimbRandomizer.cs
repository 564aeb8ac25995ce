/*
 * At start, breaks a non-copy limb with chance 0.3 × (Reputation + 1), e.g. 0.45 at the initial
 * Reputation 0.5.
 */
using UnityEngine;

public class LimbRandomizer : MonoBehaviour
{
    private LimbController _limb;

    private float _chanceBroken = 0.3f;

    void Start()
    {
        _limb = GetComponent<LimbController>();

        if (Random.value < _chanceBroken * (RepHandler.Reputation + 1) && _limb.copyLimb == false)
        {
            _limb.limbState = 1;
            GetComponentInChildren<SpriteHandler>().SetState(true);
        }
    }

    void Update()
    {
        
    }
}
