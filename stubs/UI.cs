// Stand-in for Unity's UI: a slider, and buttons the host can click.
namespace UnityEngine.UI;

/// <summary>
/// The value is not clamped here; Unity's Slider clamps it to its range.
/// </summary>
public class Slider : Behaviour { public float minValue, maxValue = 1, value; }

public class Button : Behaviour
{
    public static Button selected;
    public System.Action onClick;
    public void Select() => selected = this;
}
