/*
 * Swaps a sprite between its original image and _broken, and tints it red (broken) or green
 * (intact) for one physics step after each Visualize call, white otherwise.
 */
using UnityEngine;


public class SpriteHandler : MonoBehaviour
{
    public Sprite _broken;
    private SpriteRenderer _renderer;
    private Sprite _fixed;
    private bool _isBroken, _vis;

    /// <summary>
    /// Awake captures _fixed before any Start, such as LimbRandomizer's, calls SetState.
    /// </summary>
    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _fixed = _renderer.sprite;
    }

    private void FixedUpdate()
    {
        if (_vis)
        {
            if (_isBroken)
                _renderer.color = new Color(1, 0.35f, 0.35f);
            else           
                _renderer.color = new Color(0.35f, 1, 0.35f);

            // Cleared each step, so the tint lasts only while Visualize keeps being called, as
            // HitCharge does every frame.
            _vis = false;
        }
        else
            _renderer.color = new Color(1, 1, 1);


    }

    public void SetState(bool broken)
    {
        _isBroken = broken;
        if (broken)
            _renderer.sprite = _broken;
        else
            _renderer.sprite = _fixed;


    }

    public void Visualize()
    {
        _vis = true;
    }
}
