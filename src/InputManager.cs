using UnityEngine;

/// <summary>
/// Turns touches and the back key into static events. They are raised whatever GameInput is; each
/// listener checks GameInput itself.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static bool GameInput;

    public delegate void InputEvent();
    public static event InputEvent mouseDown = delegate { };
    public static event InputEvent mouseUp = delegate { };
    public static event InputEvent mouseDownForFlip = delegate { };
    public static event InputEvent mouseUpForFlip = delegate { };
    public static event InputEvent BackKeyClicked = delegate { };

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseDownForFlip();
        }
        // Raised every frame the screen is held, the press frame included.
        if (Input.GetMouseButton(0))
        {
            mouseDown();
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouseUp();
            mouseUpForFlip();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackKeyClicked();
        }
    }
}
