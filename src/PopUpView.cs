/*
 * Shows a text pop-up with an optional OK button, and closes it on OK, cancel or the back key.
 */
using UnityEngine;

public class PopUpView : View {

    public UnityEngine.UI.Text descriptionText;
    public UnityEngine.UI.Button ok_btn;

    public override void ShowPopUp(string data, bool isBtnActive) {
        // This handler is removed only in Hide, so showing again without hiding subscribes it a
        // second time.
        InputManager.BackKeyClicked += BackkeyClicked;
        descriptionText.text = data;
        ok_btn.gameObject.SetActive(isBtnActive);
        // Text sits lower when no button shows.
        if (isBtnActive)
            descriptionText.GetComponent<RectTransform>().anchoredPosition = new Vector2(-4.9f, -20);
        else
            descriptionText.GetComponent<RectTransform>().anchoredPosition = new Vector2(-4.9f, -100);
        base.Show();
    }
    public override void Hide () {
        base.Hide ();
        InputManager.BackKeyClicked -= BackkeyClicked;
    }

    private void BackkeyClicked () {
        Hide ();
    }

    public void Ok_Btn () {
        Hide ();
    }
    public void Cancel_Btn () {
        Hide();
    }
}
