/*
 * Keeps a menu cursor number that the arrow keys move between 1 and 2, wrapping at both ends.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    public int _menuNumber;

    private void Start()
    {
        _menuNumber = 1; // Default position.
    }

    private void Update()
    {
        // DOWN //
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            _menuNumber++;
        }
        // This check runs after the increment, so Down at 2 goes 2→3→1 within one frame.
        if (Input.GetKeyDown(KeyCode.DownArrow) && _menuNumber == 3)
        {
            _menuNumber = 1;
        }

        // UP //
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            _menuNumber--;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && _menuNumber == 0)
        {
            _menuNumber = 2;
        }
    }
}
