/*
 * Runs the in-game menu: Escape shows _menuScreen, StartGame hides it and shows the hand, and
 * ShowInstructs and Cancel swap the instructions panel with the buttons.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public GameObject _menuScreen, _instructions, _buttons, _hand;

    void Update()
    {
        // Escape shows the menu.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            _menuScreen.SetActive(true);
        }

        if (Input.GetButtonDown("Cancel") && _instructions.activeSelf == true)
        {
            _instructions.SetActive(false);
            _buttons.SetActive(true);
        }

    }

    /// <summary>
    /// Hides the hand each time this component is enabled; StartGame shows it again.
    /// </summary>
    private void OnEnable()
    {
        _hand.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void StartGame()
    {
        _menuScreen.SetActive(false);
        _hand.SetActive(true);
    }

    public void ShowInstructs()
    {
        if (_instructions.activeSelf == false)
        {
            _instructions.SetActive(true);
            _buttons.SetActive(false);
        }
    }
}
