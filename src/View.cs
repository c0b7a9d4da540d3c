using UnityEngine;

/// <summary>
/// Base of every screen: showing and hiding enable and disable the Canvas on this object.
/// </summary>
public class View : MonoBehaviour
{
    public delegate void CanvasEvent();
    public static event CanvasEvent OnCanvasEnable = delegate { };
    public static event CanvasEvent OnCanvasDisable = delegate { };

    public virtual void Show()
    {
        GetComponent<Canvas>().enabled = true;
        OnCanvasEnable();
    }

    public virtual void Hide()
    {
        GetComponent<Canvas>().enabled = false;
        OnCanvasDisable();
    }

    /// <summary>
    /// Screens with a message override this; by default the screen is just shown.
    /// </summary>
    public virtual void ShowPopUp(string data, bool isBtnActive)
    {
        Show();
    }
}
