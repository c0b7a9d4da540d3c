using UnityEngine;
using UnityEngine.UI;
#if SDK_IAP
using UnityEngine.Purchasing;
#endif

public class MainMenuView : View {

    public Button Play_Btn_obj;
    public RectTransform IAPPanel;
    [SerializeField]
    AudioSource BgSound;

	void Update () {
         if(Input.GetMouseButtonDown(0)){
                if(RectTransformUtility.RectangleContainsScreenPoint(IAPPanel, Input.mousePosition, null))
                {
                    MyDebug.LogBlue ("ON PAnel");
                }else
                {
                    MyDebug.LogBlue ("Out of Panel");
                    UIManager.GetView<IAPScreenView>().Hide();
                }
        }
	}

    public override void Show () {
        base.Show ();
        InputManager.BackKeyClicked += BackkeyClicked;
         Camera.main.transform.position = new Vector3 (-4, 0, -10);
        GameManager.me.CurrentBuilding.SetActive (false);
        MyDebug.LogGreen("In main menu show:"+DataManager.me.currentHalmet);
        GameManager.me.character.SetHelmeteInGamePlay(DataManager.me.currentHalmet);
        GameManager.LookForIsLastBridgePerfect = true;
    }

    public override void Hide () {
        base.Hide ();
        InputManager.BackKeyClicked -= BackkeyClicked;
    }

    private void BackkeyClicked () {
        // With the store panel open, back only slides the panel out.
        if (UIManager.GetView<IAPScreenView>().GetComponent<Canvas>().enabled) return;
        Application.Quit ();
    }

    public void Play_Btn () {
        Hide ();
        UIManager.GetView<GamePlayView>().Show();
    }

    public void Shop_Btn () {
        Hide ();
        GameManager.me.GameplayObjects.SetActive (false);
        UIManager.GetView<ShopScreenView>().Show();
    }

    public void IAP_Panel_Btn () {
        UIManager.GetView<IAPScreenView>().Show();
    }

    public void Sound_Btn () {
        MyDebug.LogGreen (DataManager.me.SFXState + DataManager.me.SFXState == 1);
        DataManager.me.SFXState = DataManager.me.SFXState == 1 ? 0 : 1;

        if (DataManager.me.SFXState == 0) {
            BgSound.mute = false;
        } else {
            BgSound.mute = true;
        }

        MyDebug.LogGreen (DataManager.me.SFXState);
    }

    public void SpinWheel () {
        Hide ();        
        UIManager.GetView<DailyBonusView>().Show ();
    }

}
