using UnityEngine;

/// <summary>
/// Holds every screen of the scene; all start hidden and the main menu is shown at start.
/// </summary>
public class UIManager : MonoBehaviour
{
    static UIManager me;
    public View[] views;

    void Awake()
    {
        me = this;
        // Canvases are switched off directly, without Hide, so no screen's hide logic runs before
        // the game starts.
        for (int i = 0; i < views.Length; i++)
        {
            views[i].GetComponent<Canvas>().enabled = false;
        }
    }

    void Start()
    {
        GetView<MainMenuView>().Show();
    }

    public static T GetView<T>() where T : View
    {
        for (int i = 0; i < me.views.Length; i++)
        {
            if (me.views[i] is T)
            {
                return (T)me.views[i];
            }
        }
        MyDebug.LogError("No view of type " + typeof(T).Name);
        return null;
    }
}
