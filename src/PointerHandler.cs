/*
 * Forwards UI press and release on this object to two static events shared by every instance, so
 * each subscriber hears presses on any PointerHandler object. The press sound plays only when a
 * press listener exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class PointerHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void _PointerHandler(GameObject button);
    public static event _PointerHandler onPointerDown;
    public static event _PointerHandler onPointerUp;
    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointerDown != null)
        {
            SoundManager.instance.PlayButtonSound();
            onPointerDown(eventData.pointerPressRaycast.gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onPointerUp != null)
        {
            // Release reports the object hit when the press began, not whatever is under the
            // pointer now.
            onPointerUp(eventData.pointerPressRaycast.gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }
}
