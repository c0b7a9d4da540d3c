/*
 * Slides this rect to end over timeToReach, after delayTime, whenever any View raises its static
 * enable event, and snaps it back to start on disable.
 */
using DG.Tweening;
using UnityEngine;

public class UITransitionAnimation : MonoBehaviour
{
    private View _canvas;

    private RectTransform _rectTransform;

    public Vector3 start;
    public Vector3 end;
    public float delayTime;
    public float timeToReach;

    private void Awake()
    {
        _canvas = GetComponent<View>();
        _rectTransform = GetComponent<RectTransform>();
        View.OnCanvasEnable += Enable;
        View.OnCanvasDisable += Disable;
    }

    private void OnDestroy()
    {
        // Static events keep their handlers after this object is destroyed, so removing them here
        // stops calls on a destroyed object.
        View.OnCanvasEnable -= Enable;
        View.OnCanvasDisable -= Disable;
    }


    private void Enable()
    {
        Debug.Log("canvasEnable");
        _rectTransform.DOLocalMove(end, timeToReach, true).SetDelay(delayTime);
    }


    private void Disable()
    {
        Debug.Log("CanvasDisable");
        _rectTransform.localPosition = start;
    }
}
