/*
 * Daily bonus screen: its Home button and the back key both hide it and show the main menu. The
 * back key is hooked only while the screen is shown and is ignored while the popup canvas is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;


public class DailyBonusView : View
{
    public override void Show()
    {
        base.Show();
        InputManager.BackKeyClicked += BackkeyClicked;
    }

    public override void Hide()
    {
        base.Hide();
        InputManager.BackKeyClicked -= BackkeyClicked;
    }


    public void Home_Btn()
    {
        Hide();
        UIManager.GetView<MainMenuView>().Show();
    }
    private void BackkeyClicked()
    {
        if (UIManager.GetView<PopUpView>().GetComponent<Canvas>().isActiveAndEnabled)
        {
            return;
        }

        Hide();
        UIManager.GetView<MainMenuView>().Show();
    }
}
