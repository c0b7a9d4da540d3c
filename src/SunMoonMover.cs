using UnityEngine;

/// <summary>
/// Turns the sun's or the moon's parent while its movement runs. The sun listens to both day and
/// night handlers (they raise their events with no null check); the moon to the background handler.
/// </summary>
public class SunMoonMover : MonoBehaviour
{
    public bool isMoon;
    [Tooltip("Degrees per second, clockwise")]
    public float speed = 1.8f;

    bool isMoving;

    void OnEnable()
    {
        if (isMoon)
        {
            DayNightBackgroundHandler.startMoonMovement += StartMoving;
            DayNightBackgroundHandler.stopMoonMovement += StopMoving;
        }
        else
        {
            DayNightManger.startSunMovement += StartMoving;
            DayNightManger.stopSunMovement += StopMoving;
            DayNightBackgroundHandler.startSunMovement += StartMoving;
            DayNightBackgroundHandler.stopsunMovement += StopMoving;
        }
    }

    void OnDisable()
    {
        if (isMoon)
        {
            DayNightBackgroundHandler.startMoonMovement -= StartMoving;
            DayNightBackgroundHandler.stopMoonMovement -= StopMoving;
        }
        else
        {
            DayNightManger.startSunMovement -= StartMoving;
            DayNightManger.stopSunMovement -= StopMoving;
            DayNightBackgroundHandler.startSunMovement -= StartMoving;
            DayNightBackgroundHandler.stopsunMovement -= StopMoving;
        }
    }

    void Update()
    {
        if (isMoving)
        {
            transform.Rotate(0, 0, -speed * Time.deltaTime);
        }
    }

    void StartMoving()
    {
        isMoving = true;
    }

    void StopMoving()
    {
        isMoving = false;
    }
}
