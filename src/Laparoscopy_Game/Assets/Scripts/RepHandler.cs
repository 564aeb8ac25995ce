/*
 * Holds the global Reputation that limbs change, clamping it to the slider's range each physics
 * step and showing it there.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepHandler : MonoBehaviour
{
	private Slider _slider;

	public static float Reputation = 0.5f;

	private void Start()
	{
        _slider = GetComponent<Slider>();
	}

    private void FixedUpdate()
    {
        Reputation = Mathf.Clamp(Reputation, _slider.minValue, _slider.maxValue);
        _slider.value = Reputation;
    }
}
