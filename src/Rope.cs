/*
 * On each perfect-landing event the rope gains a Rigidbody2D so it falls, and it is destroyed 3 s
 * later; DisableRope detaches it from that event early.
 */
using UnityEngine;

public class Rope : MonoBehaviour
{
    void OnEnable()
    {
        CheckLanding.OnPerfectLanding += FallRope;
    }
    private void OnDisable()
    {
        CheckLanding.OnPerfectLanding -= FallRope;

    }
    public void DisableRope()
    {
        CheckLanding.OnPerfectLanding -= FallRope;
    }

    void FallRope()
    {
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 1f;
        Destroy(gameObject, 3f);
    }
}
