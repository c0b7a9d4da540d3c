using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
#if SDK_IAP
using UnityEngine.Purchasing;
#endif

public class IAPScreenView : View {
    public RectTransform OnScreenPos;
    public RectTransform OffScreenPos;
    public RectTransform UIPanel;
    public Button RemoveAdButton;
    public Text DisableStarText;

    void OnEnable () {
#if SDK_IAP       
        IAPManager.instance.RemoveAdButton = RemoveAdButton;
#endif
    }

    void OnDisable () {
    }

    public override void Show () {
        base.Show ();
        InputManager.BackKeyClicked += BackeyClicked;
        UIPanel.DOAnchorPos (Vector2.zero, 0.5f, true)
            .SetEase (Ease.InOutBounce);
    }

    public override void Hide () {
        base.Hide ();
        InputManager.BackKeyClicked -= BackeyClicked;
        UIPanel.DOAnchorPos (new Vector2 (0, 4000), 0.25f, true)
            .SetEase (Ease.InBounce);        
    }

    private void BackeyClicked () {
        Hide ();
    }

    public void DisableStar_Btn () {
        MyDebug.LogGreen (GameManager.IsStarEnable);
        if (GameManager.IsStarEnable) {
            GameManager.IsStarEnable = false;
        } else {
            GameManager.IsStarEnable = true;
        }

        MyDebug.LogTeal (GameManager.IsStarEnable);
        if (GameManager.IsStarEnable) {
            DisableStarText.text = "DISABLE STAR";
        } else {
            DisableStarText.text = "ENABLE STAR";
        }
    }
}
