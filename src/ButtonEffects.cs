/*
 * Shakes this object with a decaying jitter and holds two looping coroutines that rock or pulse
 * other objects. Shake records the current pose and loads the intensity. While the intensity stays
 * above zero, Update moves position and rotation randomly around that pose each frame and lowers
 * the intensity by shake_decay. Pressing Space calls Shake, and Awake publishes the instance
 * through me.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonEffects : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the instance that woke most recently; it is null until one has.
    /// </summary>
    public static ButtonEffects me;

    Vector3 originPosition;
    Quaternion originRotation;
    float temp_shake_intensity = 0;
    /// <summary>
    /// Subtracted once per frame, not per second, so the shake's length depends on frame rate: 0.3
    /// / 0.002 gives 150 frames.
    /// </summary>
    public float shake_decay = 0.002f;

    [Range(0, 1)]
    public float shake_intensity = .3f;
    void Update()
    {
        if (temp_shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * temp_shake_intensity;
            // Each of the four quaternion components is offset by up to ±0.2 × the current
            // intensity.
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.y + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.z + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f,
                originRotation.w + Random.Range(-temp_shake_intensity, temp_shake_intensity) * .2f);
            temp_shake_intensity -= shake_decay;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Shake();
        }
    }
    private void Shake()
    {
        // The pose is captured when Shake is called, so the jitter is centred on wherever the
        // object sits at that moment.
        originPosition = transform.position;
        originRotation = transform.rotation;
        temp_shake_intensity = shake_intensity;
    }
    void Awake()
    {
        me = this;
    }
    void Start()
    {

    }
    /// <summary>
    /// Forever: raises the local rotation's quaternion z component toward targetAngle in 0.1 s
    /// steps, lerping 0.1 of the way each step, then lowers it until it is no longer above -15,
    /// taking the new value in full each step.
    /// </summary>
    IEnumerator RotateObject(GameObject objectToRotate, float speed, float targetAngle, float loopDelayTime = 0)
    {
        while (true)
        {
            while (objectToRotate.transform.localRotation.z < targetAngle)
            {
                float modifier = objectToRotate.transform.localRotation.z;

                modifier += Time.deltaTime * speed;
                objectToRotate.transform.localRotation = Quaternion.Lerp(objectToRotate.transform.localRotation, new Quaternion(objectToRotate.transform.localRotation.x, objectToRotate.transform.localRotation.y, modifier, 1), 0.1f);
                yield return new WaitForSeconds(0.1f);
            }
            while (objectToRotate.transform.localRotation.z > -15)
            {
                float modifier = objectToRotate.transform.localRotation.z;

                modifier -= Time.deltaTime * speed;
                objectToRotate.transform.localRotation = Quaternion.Lerp(objectToRotate.transform.localRotation, new Quaternion(objectToRotate.transform.localRotation.x, objectToRotate.transform.localRotation.y, modifier, 1), 1f);

                yield return new WaitForSeconds(0.1f);
            }
        }
    }
    /// <summary>
    /// speed is the pause in seconds between steps, not a rate. Each step changes the x and y scale
    /// by 0.005 and sets z to 1, so growing from 1.0 to 1.1 takes 20 steps, or 1 s with speed 0.05.
    /// After shrinking back to the starting x scale it waits loopDelayTime and repeats.
    /// </summary>
    IEnumerator ScaleObject(GameObject objectToScale, float speed, float targetScale, float loopDelayTime = 0)
    {
        float originalScale = objectToScale.transform.localScale.x;

        while (true)
        {

            while (objectToScale.transform.localScale.x < targetScale)
            {
                float modifier = objectToScale.transform.localScale.x;

                modifier += 0.005f;
                objectToScale.transform.localScale = Vector3.Lerp(objectToScale.transform.localScale, new Vector3(modifier, modifier, 1), 1f);
                yield return new WaitForSeconds(speed);

            }
            while (objectToScale.transform.localScale.x > originalScale)
            {

                float modifier = objectToScale.transform.localScale.x;

                modifier -= 0.005f;

                objectToScale.transform.localScale = Vector3.Lerp(objectToScale.transform.localScale, new Vector3(modifier, modifier, 1), 1f);
                yield return new WaitForSeconds(speed);

            }
            yield return new WaitForSeconds(loopDelayTime);
        }
    }
}
