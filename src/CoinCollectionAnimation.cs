/*
 * Flies a collected star sprite from its own position to the on-screen star icon along a curved
 * path, then removes its SpriteRenderer. Play picks a control point beside the background midpoint
 * and builds a smoothed curve through three points with Curver. Move then carries the sprite along
 * that curve over one second with iTween.PutOnPath, eased by an AnimationCurve.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinCollectionAnimation : MonoBehaviour
{
    public int coinAmount;
    [SerializeField]
    private Transform coinStartPos;
    private Vector3 targetPos;
    public AnimationCurve curve;
    private Vector3 midPos;
    private float duration;
    private float elapsed;
    private float tempMid;
    Vector3[] coinPoint = new Vector3[3];

    void Start()
    {
    }

    public void CancelInvoked()
    {
        CancelInvoke(nameof(Play));
    }

    public void Play()
    {
        coinStartPos = transform;

        // The UI icon's rect position is treated as a screen point and converted to world space.
        targetPos = Camera.main.ScreenToWorldPoint(DataManager.me.star_GamePlay_img.rectTransform.position);

        MyDebug.LogGreen("Star Target Pos:" + coinStartPos.position);

        tempMid = (targetPos.y + coinStartPos.position.y) / 2;

        Vector3 bgMidPoint = BackgroundManager.me.midPoint.transform.position;
        // The control point is the background midpoint shifted 0.75 to 1.5 units to a random side,
        // with its y raised by the average of the start and target y.
        midPos = bgMidPoint + new Vector3((UnityEngine.Random.Range(0, 100) < 50) ? UnityEngine.Random.Range(-1.5f, -.75f) : UnityEngine.Random.Range(.75f, 1.5f), tempMid, 0f);

        coinPoint[0] = coinStartPos.position;
        coinPoint[1] = midPos;
        coinPoint[2] = new Vector3(targetPos.x,targetPos.y, 0);

        // Three points at a smoothness of 10 give a 30-point path.
        StartCoroutine(Move(Curver.MakeSmoothCurve(coinPoint, 10)));
    }

    IEnumerator Move(Vector3[] trackPoint)
    {
        duration = 1f;
        elapsed = 0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;

            // Progress elapsed/duration is mapped to the range 0 to 1, clamped by InverseLerp,
            // then eased through curve before the sprite is placed on the path.
            iTween.PutOnPath(gameObject, trackPoint, curve.Evaluate(Map(0, duration, 0, 1, elapsed / duration))); //control the easing of the linear point and the time in the 1st and second para
            yield return null;
        }

        Destroy(gameObject.GetComponent<SpriteRenderer>());

        yield return null;
    }

    /// <summary>
    /// Rescales val from one range to another, clamped to the first range. For example, Map(0, 2,
    /// 10, 20, 1) returns 15.
    /// </summary>
    public static float Map(float current1, float current2, float target1, float target2, float val)
    {
        return Mathf.Lerp(target1, target2, Mathf.InverseLerp(current1, current2, val));
    }
}
