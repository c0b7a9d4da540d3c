/*
 * Loops a balloon sprite upward at a random horizontal spot. Each cycle, StartMoving picks a
 * sprite and an x between -3.5 and 3.5, moves StartPoint and TargetPoint to that x at z 10, and
 * waits 4 to 7 seconds. Update then moves the balloon toward the target's y, and on arrival it
 * snaps back to the start and starts the next cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BallonManager : MonoBehaviour {

    [SerializeField]
    private Sprite[] ballonSprites;
    [SerializeField]
    private float movementSpeed;
    [SerializeField]
    private float startDelay;

    public Transform TargetPoint;
    public Transform StartPoint;

    /// <summary>
    /// False while the coroutine waits, so Update leaves the balloon still.
    /// </summary>
    bool startMoving;

    void Start()
    {
        StartCoroutine(StartMoving());
    }
	void Update () {

        if (!startMoving)
        {
            return;
        }
        // Step per frame, for example speed 2 at 60 frames per second gives about 0.033 units.
        float fixedMovementspeed = movementSpeed * Time.deltaTime;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, TargetPoint.localPosition.y,transform.localPosition.z), fixedMovementspeed);

        // Exact equality is reached because MoveTowards returns the target itself once the
        // remaining distance fits in one step.
        if(transform.localPosition.y==TargetPoint.localPosition.y)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, StartPoint.localPosition.y, transform.localPosition.z);
            startMoving = false;
            StartCoroutine(StartMoving());
        }

	}

    IEnumerator StartMoving()
    {
        MyDebug.LogBlue("In StartMoving");
        // Drawn again each cycle, replacing the value set in the inspector.
        startDelay = Random.Range(4f, 7f);
        // The integer Range excludes its maximum, so any index is valid, but the array must not be
        // empty.
        GetComponent<SpriteRenderer>().sprite = ballonSprites[Random.Range(0, ballonSprites.Length)];
        float xpos = Random.Range(-3.5f, 3.5f);
        MyDebug.LogBlue("In StartMoving Xpos" + xpos);

        StartPoint.localPosition = new Vector3( xpos, StartPoint.localPosition.y, 10f);
        TargetPoint.localPosition = new Vector3(xpos, TargetPoint.localPosition.y, 10f);
        transform.localPosition = StartPoint.localPosition;
        MyDebug.LogBlue("In StartMoving Xpos"+ transform.localPosition+"---"+ StartPoint.localPosition);
        yield return new WaitForSeconds(startDelay);
        startMoving = true;
        MyDebug.LogBlue("In StartMoving"+ startMoving);
    }

}
