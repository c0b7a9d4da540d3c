/*
 * Runs a chaser light over a list of images. One image at a time shows whiteBox while the image
 * lit before it goes back to blackBox. The light moves every WaitingTime seconds after StartDelay
 * and loops forever, forward by default or backward when IsReverse is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LogoEffect : MonoBehaviour
{
    public List<Image> pixels;
    public Sprite blackBox, whiteBox;
    public float WaitingTime;
    public float StartDelay;
    public bool IsReverse = false;

    void Start()
    {
        if (!IsReverse)
        {
            StartCoroutine(StartAnimation());
        }
        else if(IsReverse)
        {
            StartCoroutine(StartReverseAnimation());
        }
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(StartDelay);
        while (true)
        {
            for (int i = 0; i < pixels.Count; i++)
            {
                // At the wrap, the previously lit image is the last one, so with four images the
                // light runs 0, 1, 2, 3, 0 and so on.
                if (i != 0)
                    pixels[i - 1].sprite = blackBox;
                else
                    pixels[pixels.Count - 1].sprite = blackBox;

                pixels[i].sprite = whiteBox;
                yield return new WaitForSeconds(WaitingTime);
            }
        }
    }

    IEnumerator StartReverseAnimation()
    {
        yield return new WaitForSeconds(StartDelay);
        while (true)
        {
            for (int i = pixels.Count - 1; i >= 0; i--)
            {
                // This mirrors the forward wrap: at the top index, the previously lit image is
                // index 0.
                if (i != pixels.Count - 1)
                    pixels[i + 1].sprite = blackBox;
                else
                    pixels[0].sprite = blackBox;

                pixels[i].sprite = whiteBox;
                yield return new WaitForSeconds(WaitingTime);
            }
        }
    }

}
