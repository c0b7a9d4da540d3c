/*
 * Cycles a set of stacked background sprites through day and night by stepping their alpha. As
 * each layer becomes opaque it raises sun and moon events and weather calls. StartIncresingAlpha
 * fades the images in from the first to the last, then StartDecresingAlpha fades them out from the
 * last down to index 1, after which the increase starts again. Each stage starts the next
 * coroutine itself. Images 0 and 2 act as day, stopping rain or snow and starting the sun, while 1
 * and 3 start weather and the moon.
 */
using System.Collections;
using UnityEngine;

public class DayNightBackgroundHandler : MonoBehaviour
{
    public delegate void SunMovement();
    public static event SunMovement startSunMovement;
    public static event SunMovement stopsunMovement;

    public delegate void MoonMovement();
    public static event MoonMovement startMoonMovement;
    public static event MoonMovement stopMoonMovement;


    [SerializeField]
    SpriteRenderer[] backgroundImages;

    int currentImage = 0;
    bool isIncresingCycle = true;
    /// <summary>
    /// Alpha of the current image, which starts half visible for the first image.
    /// </summary>
    float currentAlpha = 0.5f;

    private void Start()
    {
        MyDebug.LogBlue("in for loop:" + BackgroundManager.me.allBgObjects.Count) ;
        StartCoroutine(StartIncresingAlpha());
    }

    IEnumerator StartIncresingAlpha()
    {
        backgroundImages[currentImage].color = new Color(255f, 255f, 255f, currentAlpha);

        if (isIncresingCycle)
        {
            while (backgroundImages[currentImage].color.a < 1)
            {

                // Alpha rises by 0.001 every 0.1 s, so a full fade from 0 to 1 takes about 1000
                // steps, or at least 100 seconds.
                currentAlpha += 0.001f;
                backgroundImages[currentImage].color = new Color(255f, 255f, 255f, currentAlpha);


                // Above half opacity a day image stops the weather, and above 0.75 it fires the
                // sun-start and moon-stop events again on every later step.
                if (currentImage == 0 || currentImage == 2)
                {
                    if (currentAlpha > 0.5f)
                    {
                        UIManager.GetView<GamePlayView>().StopRainOrSnow();
                    }
                    if (currentAlpha > 0.75f)
                    {
                        startSunMovement();
                        stopMoonMovement();
                    }
                }
                if (currentImage == 1 || currentImage == 3)
                {
                    if (currentAlpha > 0.5f)
                    {
                        UIManager.GetView<GamePlayView>().RainOrSnow();
                    }
                    if (currentAlpha > 0.75f)
                    {
                        startMoonMovement();
                        stopsunMovement();
                    }
                }
                yield return new WaitForSeconds(0.1f);
            }

            // Moves on to the next image starting from alpha 0, or reverses direction once the
            // last image is opaque.
            if (!(currentImage == backgroundImages.Length - 1))
            {
                currentImage++;
                currentAlpha = 0;
                StartCoroutine(StartIncresingAlpha());

            }
            else
            {
                isIncresingCycle = false;
                StartCoroutine(StartDecresingAlpha());
            }
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// After an initial wait, fades a sprite's alpha from startingOpecity to targetOpecity over
    /// completeInTime seconds, keeping its RGB. For example, a fade from 0 to 1 in 2 s adds
    /// deltaTime/2 each frame. Mathf.Sign returns 1 for zero, so an equal start and target set the
    /// alpha only once.
    /// </summary>
    public IEnumerator ChangeOpecity(SpriteRenderer spriteRenderer, float startingWaitTime, float completeInTime, float startingOpecity, float targetOpecity, float waitTimeForCallingAction)
    {
        yield return new WaitForSeconds(startingWaitTime);

        float timer = startingOpecity;
        int opecitySign = (int)Mathf.Sign(targetOpecity - startingOpecity);

        while (opecitySign == 1 && timer <= targetOpecity || opecitySign == -1 && timer >= targetOpecity)
        {
            Color color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, timer);
            spriteRenderer.color = color;
            timer += Time.deltaTime / completeInTime * opecitySign;
            yield return null;
        }
        yield return new WaitForSeconds(waitTimeForCallingAction);
    }

    IEnumerator StartDecresingAlpha()
    {
        if(! isIncresingCycle)
        {
            backgroundImages[currentImage].color = new Color(255f, 255f, 255f, currentAlpha);

            while (backgroundImages[currentImage].color.a > 0)
            {
                // Alpha falls by 0.001 every 0.1 s under the same thresholds, so on the way down
                // the events fire only while the layer is still above them.
                currentAlpha -= 0.001f;
                backgroundImages[currentImage].color = new Color(255f, 225f, 255, currentAlpha);

                if (currentImage == 0 || currentImage == 2)
                {
                    if (currentAlpha > 0.5f)
                    {
                        UIManager.GetView<GamePlayView>().StopRainOrSnow();
                    }
                    if (currentAlpha > 0.75f)
                    {
                        startSunMovement();
                        stopMoonMovement();
                    }
                }
                if (currentImage == 1|| currentImage == 3)
                {
                    if (currentAlpha > 0.5f)
                    {
                        UIManager.GetView<GamePlayView>().RainOrSnow();
                    }
                    if (currentAlpha > 0.75f)
                    {
                        startMoonMovement();
                        stopsunMovement();
                    }
                }
                yield return new WaitForSeconds(0.1f);
            }
            // Steps down to the previous image at full alpha until index 1 has faded. The increase
            // then restarts on image 1 from its near-zero alpha, so image 0 is never faded out.
            if (!(currentImage == 1))
            {
                currentImage--;
                currentAlpha = 1;
                StartCoroutine(StartDecresingAlpha());
            }
            else
            {
                isIncresingCycle = true;
                StartCoroutine(StartIncresingAlpha());
            }
        }
        yield return new WaitForSeconds(0.1f);
    }
}
