/*
 * Game-over screen: showing it hooks the back key and stops rain and snow. Each exit (back key,
 * Replay or Home) hides it and restarts the game, then opens the gameplay view for Replay and the
 * main menu otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverView : View
{
    public override void Show()
    {
        base.Show();
        InputManager.BackKeyClicked += BackKeyClicked;
        GameManager.me.rainScript.RainIntensity = 0;
        GameManager.me.snowParticle.Stop();
    }
    public override void Hide()
    {
        base.Hide();
        InputManager.BackKeyClicked -= BackKeyClicked;
    }

    void BackKeyClicked()
    {
        Hide();
        GameManager.me.RestartGame();
        UIManager.GetView<MainMenuView>().Show();
    }
    public void Replay_Btn()
    {
        Hide();

        GameManager.me.RestartGame();

        UIManager.GetView<GamePlayView>().Show();
    }

    public void Home_Btn()
    {
        Hide();
        GameManager.me.RestartGame();
        UIManager.GetView<MainMenuView>().Show();
    }
}
