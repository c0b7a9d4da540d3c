/*
 * Gives pressed buttons a squash. Every press reported by PointerHandler shrinks the pressed
 * object to 80% of its scale over 0.1 s, and the release tweens it back to the scale recorded at
 * press time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIButtonAnimation : MonoBehaviour
{
    private RectTransform _buttonRectTransform;
    private Vector3 _InitLocalScale;

    private void PointerHandler_OnPointerDown(GameObject button)
    {
        _buttonRectTransform = button.GetComponent<RectTransform>();
        _InitLocalScale = _buttonRectTransform.localScale;
        ButtonDown(_buttonRectTransform);
    }

    private void PointerHandler_OnPointerUp(GameObject button)
    {
        // Release uses the transform stored at press, not the argument, so both tweens act on the
        // same object.
        ButtonUp(_buttonRectTransform);
    }


    private void PointerHandler_OnPointerClick(GameObject button)
    {
    }



    public void ButtonDown(RectTransform button)
    {
        button.DOScale(button.localScale * 0.8f, 0.1f).WaitForCompletion();
    }

    public void ButtonUp(RectTransform button)
    {
        button.DOScale(_InitLocalScale, 0.1f).WaitForCompletion();
    }

    private void OnEnable()
    {
        PointerHandler.onPointerDown += PointerHandler_OnPointerDown;
        PointerHandler.onPointerUp += PointerHandler_OnPointerUp;
    }

    private void OnDisable()
    {
        PointerHandler.onPointerDown -= PointerHandler_OnPointerDown;
        PointerHandler.onPointerUp -= PointerHandler_OnPointerUp;
    }
}
