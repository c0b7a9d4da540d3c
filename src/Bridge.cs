/*
 * Drives the player's bridge: holding input grows it vertically, releasing starts a rotation
 * toward the game's target angle, and landing hands over to the game manager to work out the
 * result. Input arrives through the InputManager mouseDown and mouseUp events, and each handler
 * does nothing unless InputManager.GameInput is set. On release, both RotateBridge and
 * ToggleInputOff run. Update rotates the bridge while its state is Rotating and lands it when the
 * angle matches, while the collision and trigger callbacks can land it earlier on a Building. When
 * the next building is tall, any length beyond BridgeLimit goes into a child bridge, which is
 * swung down separately before the result is calculated.
 */
using System.Collections;
using UnityEngine;


public class Bridge : MonoBehaviour
{
    public GameObject ChildBridge;
    public GameObject LandingPoint;
    float childYScale;
    public BridgeState bridgeState;

    [SerializeField]
    int BridgeRotateSpeed;

    bool isCollided;
    /// <summary>
    /// Current vertical scale, starting at 1 and growing by 0.15 per mouseDown event.
    /// </summary>
    float yScale = 1f;
    public float BridgeLimit = 5f;


    private void OnEnable()
    {
        InputManager.mouseDown += HandleBridgeSize;
        InputManager.mouseUp += RotateBridge;
        InputManager.mouseUp += ToggleInputOff;
    }
    private void OnDisable()
    {
        InputManager.mouseDown -= HandleBridgeSize;
        InputManager.mouseUp -= RotateBridge;
        InputManager.mouseUp -= ToggleInputOff;
    }



    private void HandleBridgeSize()
    {
        if(!InputManager.GameInput)
        {
            return;
        }
        SoundManager.instance.PlayTapHold();

        // For a tall next building, the main bridge is capped at BridgeLimit, and further holding
        // lengthens the child bridge by 0.05 per event instead.
        if (GameManager.me.isNextBuildingTall && GameManager.me.nextBuildingHieght == NextBuildingHieght.tall)
        {
            if (yScale < BridgeLimit)
            {
                yScale += 0.15f;
                transform.localScale = new Vector3(transform.localScale.x, yScale, transform.localScale.z);
            }
            else
            {
                transform.localScale = new Vector3(transform.localScale.x, BridgeLimit, transform.localScale.z);
                childYScale += 0.05f;
                ChildBridge.transform.localScale = new Vector3(1, childYScale, transform.localScale.z);
            }
        }
        else
        {
            // For any other next building the growth has no cap.
            yScale += 0.15f;
            transform.localScale = new Vector3(transform.localScale.x, yScale, transform.localScale.z);
        }
    }
    void ToggleInputOff()
    {
        if (!InputManager.GameInput)
        {
            return;
        }
        GameManager.me.ToggleInputOff();
    }
    private void RotateBridge()
    {
        if (!InputManager.GameInput)
        {
            return;
        }
        isCollided = false;
        this.bridgeState = BridgeState.Rotating;
    }
    private void Update()
    {
        var angle = transform.rotation.z;
        var angle1 = transform.eulerAngles.z;

        // The target is rebuilt every frame from the manager's TargetAngle, so a change there
        // takes effect immediately.
        Quaternion UpTarget = Quaternion.Euler(0f, 0f, GameManager.me.TargetAngle);

        if (bridgeState == BridgeState.Rotating)
        {
            // RotateTowards turns at most deltaTime times BridgeRotateSpeed degrees per frame, so
            // BridgeRotateSpeed is in degrees per second.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, UpTarget, Time.deltaTime * BridgeRotateSpeed);
        }

        if (bridgeState == BridgeState.Rotating)
        {
            // eulerAngles.z is reported in the range 0 to 360, so the target is compared after
            // adding 360. For example, a target of -90 matches a reading of 270.
            if (Mathf.RoundToInt(transform.eulerAngles.z) == Mathf.RoundToInt(GameManager.me.TargetAngle+360f) )
            {
                BridgeLanded();
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            MyDebug.LogYellow(transform.eulerAngles.z + "____" + GameManager.me.TargetAngle);
        }

    }

    void BridgeLanded()
    {
        this.bridgeState = BridgeState.Landed;
        MyDebug.LogBlue("IN Fun");

        // Snaps the bridge to the previous building's BridgePoint position wherever the rotation
        // stopped.
        transform.position = GameManager.me.PreviousBuilding.GetComponent<Building>().BridgePoint.position;

        if (GameManager.me.isNextBuildingTall && GameManager.me.nextBuildingHieght == NextBuildingHieght.tall)
        {
            RotateChildBridge();
        }
        else
        {
            SoundManager.instance.PlayBridgeCollideSound();
            if ( GameManager.me.nextBuildingHieght == NextBuildingHieght.small )
            {
                // Against a small next building the bridge is set flat at -90 degrees, even if a
                // collision stopped it earlier.
                transform.eulerAngles = new Vector3(0, 0, -90f);
            }
            GameManager.me.CalculateResult();
        }

    }

    bool IsBridgeLong()
    {
        bool isBridgeLong;

        // The bridge counts as long when its CheckLanding child ends at or to the right of the
        // current building's position.
        if(transform.GetComponentInChildren<CheckLanding>().transform.position.x < GameManager.me.CurrentBuilding.transform.position.x)
        {
            isBridgeLong= false;
        }
        else
        {
            isBridgeLong = true;
        }

        return isBridgeLong;
    }


    //these functions related to child bridge of bridge ...in case next building is tall
    #region ChildBridge
    private void RotateChildBridge()
    {
        // Unparenting lets the child rotate in world space without following the main bridge.
        ChildBridge.transform.SetParent(null);
        StartCoroutine(StartRotateChildBridge());
    }
    IEnumerator StartRotateChildBridge()
    {
        MyDebug.Log(ChildBridge.transform.localEulerAngles.z);

        // Lowers the angle by one degree every 0.01 s until it reaches 270, taking its x and y
        // from the main bridge. For example, a start at 350 takes 80 steps, which is at least 0.8
        // s.
        float zAngle = ChildBridge.transform.localEulerAngles.z;

        while(zAngle>270)
        {
            ChildBridge.transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, zAngle);

            zAngle--;
            yield return new WaitForSeconds(.01f);
        }
        // The child is then fixed at -90 degrees, reparented under the manager's ChildBridgeParent
        // and thinned before the result is calculated.
        ChildBridge.transform.eulerAngles = new Vector3(ChildBridge.transform.eulerAngles.x, ChildBridge.transform.eulerAngles.y, -90);
        ChildBridge.transform.SetParent(GameManager.me.ChildBridgeParent);
        ChildBridge.transform.localScale =new Vector3(0.004f, ChildBridge.transform.localScale.y, ChildBridge.transform.localScale.z);
        GameManager.me.CalculateResult();
    }
    #endregion

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The state is set to Landed before BridgeLanded is called, so later hits and the angle
        // check in Update cannot land the bridge a second time.
        if (collision.collider.CompareTag("Building") && bridgeState == BridgeState.Rotating)
        {
            isCollided = true;
            bridgeState = BridgeState.Landed;
            BridgeLanded();
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Before a small building, entering a SlowDownZone drops the rotation speed to 50 degrees
        // per second from then on.
        if(GameManager.me.nextBuildingHieght == NextBuildingHieght.small)
        {
            if(other.gameObject.CompareTag("SlowDownZone"))
                this.BridgeRotateSpeed=50;
        }
        if (other.gameObject.CompareTag("Building") && bridgeState == BridgeState.Rotating)
        {
            SoundManager.instance.PlayBridgeCollideSound();
            isCollided = true;
            bridgeState = BridgeState.Landed;
            BridgeLanded();
        }
    }

}
