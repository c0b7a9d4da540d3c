/*
 * Sends a sprite across the scene horizontally from StartPoint to TargetPoint at intervals. Start
 * schedules the first pass after 1 to 4 s. Each pass picks a random sprite and waits startDelay,
 * then Update moves it at movementSpeed until it reaches the target x. The sprite then snaps back
 * to the start x, and the next pass is scheduled 20 to 30 s later.
 */
using System.Collections;
using UnityEngine;

public class FlightManager : MonoBehaviour
{
    [SerializeField]
    float movementSpeed, startDelay;

    public Transform TargetPoint, StartPoint;

    bool startMoving = false;

    [SerializeField]
    Sprite[] FlightSprites;
    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        Invoke(nameof(StartMovement), Random.Range(1f, 4f));

    }

    void StartMovement()
    {
        // The integer overload of Random.Range excludes its upper bound, so any valid index of
        // FlightSprites can be chosen.
        GetComponent<SpriteRenderer>().sprite = FlightSprites[Random.Range(0,FlightSprites.Length)];
        StartCoroutine(StartMoving());
    }

    // Update is called once per frame
    void Update()
    {
        if (!startMoving)
        {
            return;
        }
        else
        {
            float movement = movementSpeed * Time.deltaTime;

            // Only x moves toward the target, and y and z stay as they are.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(TargetPoint.position.x, transform.position.y,transform.position.z),movement);

            // The exact equality check works because MoveTowards returns the target itself once it
            // is within one step of it.
            if(transform.position.x == TargetPoint.position.x)
            {
                transform.position = new Vector3(StartPoint.position.x, transform.position.y, transform.position.z);
                startMoving = false;
                Invoke(nameof(StartAgain), Random.Range(20f, 30f));
            }
        }
    }

    void StartAgain()
    {
        StartMovement();
    }

    IEnumerator StartMoving()
    {
        yield return new WaitForSeconds(startDelay);
        startMoving = true;
    }
}
