using UnityEngine;

/// <summary>
/// On the gift box prefab: a gift landing on this box's building adds the bonus CheckLanding shows
/// to the score and raises firework.
/// </summary>
public class GiftBox : MonoBehaviour
{
    public delegate void FireWork();
    public static event FireWork firework;

    void OnEnable()
    {
        CheckLanding.OnGiftLanding += OnGiftLanded;
    }

    void OnDisable()
    {
        CheckLanding.OnGiftLanding -= OnGiftLanded;
    }

    void OnGiftLanded()
    {
        // The box on the building just left may still be listening; only the landed-on one pays.
        if (GameManager.me.CurrentBuilding.GetComponentInChildren<GiftBox>() != this)
        {
            return;
        }
        // CheckLanding shows the bonus only while this flag is set (a perfect landing clears it).
        if (!GameManager.LookForIsLastBridgePerfect)
        {
            return;
        }
        DataManager.me.Score += (DataManager.me.TotalRescuedFriends * 2) + 2;
        MyDebug.LogGreen("Gift bonus, score:" + DataManager.me.Score);
        if (firework != null)
        {
            firework();
        }
    }
}
