/*
 * Cycles the background between day and night by fading its sprite's alpha in small steps, using
 * two coroutines that start each other in turn. Each phase sets GameManager's theme, switches rain
 * or snow through GamePlayView, waits two seconds and raises startSunMovement or stopSunMovement
 * before it starts fading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DayNightManger : MonoBehaviour {
    public delegate void SunMovement();
    public static event SunMovement startSunMovement;
    public static event SunMovement stopSunMovement;
    SpriteRenderer backgroundSprite;
    float currentAlpha = 255;
    [SerializeField]
    GameObject sunParent, moonParent;

    // Use this for initialization
    void Start() {
        backgroundSprite = GetComponent<SpriteRenderer>();
        StartCoroutine(ReduceAlpha());
        sunParent.transform.eulerAngles = Vector3.zero;
        moonParent.transform.eulerAngles = Vector3.zero;
    }

    // Update is called once per frame
    void Update() {
    }
    IEnumerator ReduceAlpha() {
        GameManager.me.gameTheme = GameTheme.Day;
        UIManager.GetView<GamePlayView>().StopRainOrSnow();
        yield return new WaitForSeconds(2);
        startSunMovement();
        // At 0.001 every 0.1 seconds, a full fade from 1 to 0 takes about 1000 steps, which is
        // roughly 100 seconds.
        while (backgroundSprite.color.a > 0) {
            currentAlpha = backgroundSprite.color.a;
            currentAlpha = currentAlpha - 0.001f;
            backgroundSprite.color = new Color(255, 255, 255, currentAlpha);
            yield return new WaitForSeconds(.1f);
        }
        StopCoroutine(ReduceAlpha());
        StartCoroutine(IncreaseAlpha());
    }

    IEnumerator IncreaseAlpha() {
        sunParent.transform.eulerAngles = Vector3.zero;
        GameManager.me.gameTheme = GameTheme.Night;
        UIManager.GetView<GamePlayView>().RainOrSnow();
        yield return new WaitForSeconds(2);
        stopSunMovement();

        while (backgroundSprite.color.a < 1f) {
            currentAlpha = backgroundSprite.color.a;
            currentAlpha = currentAlpha + 0.001f;
            backgroundSprite.color = new Color(255, 255, 255, currentAlpha);

            // While the moon's z angle is above 194, each step turns it back by one degree; from
            // 200 it reaches 194 after six steps.
            if (moonParent.transform.eulerAngles.z > 194) {
                float count = moonParent.transform.eulerAngles.z - 1;
                moonParent.transform.eulerAngles = new Vector3(0, 0, count);
            }
            yield return new WaitForSeconds(.1f);
        }
        StopCoroutine(IncreaseAlpha());
        StartCoroutine(ReduceAlpha());
    }
}
