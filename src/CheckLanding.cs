/*
 * Judges a landing with downward 2D raycasts. Each ray checks one named layer over 10 units.
 * IsOnBuilding checks the Buildings layer and places a dust effect at the hit point. While
 * GameManager.LookForIsLastBridgePerfect is set, it also tests for a perfect landing, then for a
 * gift. The flag is cleared on success, so each landing rewards only once. IsPerfect, IsGood and
 * IsOnGift start 2 units above the object, and IsGood and IsOnGift raise their events when they
 * hit.
 */
using UnityEngine;

/// <summary>
/// In this script we use Rayscating to dectect player is on building or not.. :)..  
/// </summary>

public class CheckLanding : MonoBehaviour
{

    RaycastHit hit;
    /// <summary>
    /// Shared by every check and overwritten by each raycast. That is why the dust is placed at the
    /// building hit before IsPerfect runs.
    /// </summary>
    RaycastHit2D hit2D;
    public GameObject PerfectPrefab, GoodPrefab, DustParticlePrefab;
    public delegate void OnPerfectLand();
    public static event OnPerfectLand OnPerfectLanding;
    public delegate void OnGoodLand();
    public static event OnGoodLand OnGoodLanding;
    public delegate void OnGiftLand();
    public static event OnGiftLand OnGiftLanding;


    #region Utilites
    public bool IsOnBuilding()
    {
        bool isonBuilding = false;
        hit2D = Physics2D.Raycast(transform.position, Vector2.down, 10, 1 << LayerMask.NameToLayer("Buildings"));

        if (hit2D.collider != null)
        {
            MyDebug.Log("hit on" + hit2D.collider.tag);
            if (hit2D.collider.tag == "Building")
            {
                MyDebug.LogPurple("On BUilding method 1" + GameManager.LookForIsLastBridgePerfect);
                isonBuilding = true;
                GameObject Particle = Instantiate(DustParticlePrefab);
                Particle.transform.position = hit2D.point;
                Particle.GetComponent<ParticleSystem>().Play();
                // Perfect is checked first. Clearing the flag here makes a perfect landing skip
                // the gift check below.
                if (IsPerfect() && GameManager.LookForIsLastBridgePerfect)
                {
                    MyDebug.LogPurple("On BUilding method 2" + GameManager.LookForIsLastBridgePerfect);
                    GameManager.LookForIsLastBridgePerfect = false;
                    OnPerfectLanding();
                    MyDebug.LogYellow("Landed Perfectly");

                }
                if (GameManager.LookForIsLastBridgePerfect && IsOnGift())
                {

                    GameManager.LookForIsLastBridgePerfect = false;
                    GameObject perfectEffect = Instantiate(PerfectPrefab);
                    // The number shown is rescued friends times two plus two, so 3 friends shows
                    // "+ 8".
                    perfectEffect.GetComponentInChildren<TextMesh>().text = "+ " + ((DataManager.me.TotalRescuedFriends * 2) + 2).ToString();
                    // Placed relative to the camera, 2 units right of its x at a fixed height of
                    // 3, rather than at the landing point.
                    perfectEffect.transform.position = new Vector3(Camera.main.transform.position.x + 2, 3, 0);
                }
            }
            else
            {
                isonBuilding = false;
            }
        }

        return isonBuilding;
    }
    public bool IsPerfect()
    {
        bool isPerfect = false;
        // Starting 2 units up lets the ray find a marker at or slightly above the character.
        Vector3 target = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
        hit2D = Physics2D.Raycast(target, Vector2.down, 10, 1 << LayerMask.NameToLayer("PerfectionPoint"));

        if (hit2D.collider != null)
        {
            if (hit2D.collider.tag == "PerfectionPoint")
            {

                isPerfect = true;
            }
            else
            {
                isPerfect = false;
            }
        }
        return isPerfect;
    }
    public bool IsGood()
    {
        bool isGood = false;
        Vector3 target = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
        hit2D = Physics2D.Raycast(target, Vector2.down, 10, 1 << LayerMask.NameToLayer("GoodZone"));

        if (hit2D.collider != null)
        {
            MyDebug.LogPurple("hit on" + hit2D.collider.tag);
            if (hit2D.collider.tag == "GoodZone")
            {
                isGood = true;
                OnGoodLanding();
            }
            else
            {
                isGood = false;
            }
        }
        return isGood;
    }

    public bool IsOnGift()
    {
        MyDebug.LogPurple("IN is Gift MEthod");
        bool isGift = false;
        Vector3 target = new Vector3(transform.position.x, transform.position.y + 2f, transform.position.z);
        hit2D = Physics2D.Raycast(target, Vector2.down, 10, 1 << LayerMask.NameToLayer("GiftZone"));

        if (hit2D.collider != null)
        {
            MyDebug.LogPurple("hit on" + hit2D.collider.tag);
            // The ray uses the GiftZone layer but checks for the GiftBox tag. A hit on that layer
            // with a different tag counts as no gift.
            if (hit2D.collider.tag == "GiftBox")
            {
                MyDebug.LogPurple("hit on GiftBox");

                isGift = true;
                OnGiftLanding();
            }
            else
            {
                isGift = false;
            }
        }
        return isGift;
    }


    #endregion



}
