using UnityEngine;

/// <summary>
/// Helmet shop. MainMenuView.Shop_Btn hides the gameplay objects before showing it, so going back
/// to the menu brings them back.
/// </summary>
public class ShopScreenView : View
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

    /// <summary>
    /// Helmet buttons pass their index, 0 to 9.
    /// </summary>
    public void SelectHelmet(int i)
    {
        DataManager.me.currentHalmet = i;
        GameManager.me.character.SetHelmeteInGamePlay(i);
    }

    public void Home_Btn()
    {
        BackToMenu();
    }

    private void BackkeyClicked()
    {
        BackToMenu();
    }

    void BackToMenu()
    {
        Hide();
        GameManager.me.GameplayObjects.SetActive(true);
        UIManager.GetView<MainMenuView>().Show();
    }
}
