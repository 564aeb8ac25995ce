using UnityEngine;
using UnityEngine.UI;

public class RepHandler : MonoBehaviour
{
	private Slider _slider;

	public static float Reputition = 0.5f;

	private void Start()
	{
        _slider = GetComponent<Slider>();
	}

    private void FixedUpdate()
    {
        Reputition = Mathf.Clamp(Reputition, _slider.minValue, _slider.maxValue);
        _slider.value = Reputition;
    }
}
