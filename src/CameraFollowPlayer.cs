/*
 * Keeps the camera's x at the player's x plus a serialized offset, and leaves y and z as they are.
 * It does this in LateUpdate, after the frame's movement. When a Character raises
 * characterReached, it adds backgrounds and monument buildings using the same 5 and 10 unit
 * thresholds.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour
{

    public GameObject player;
    [SerializeField] float xOffset;

    void OnEnable()
    {

        Character.characterReached += CheckForNewBackgrounds;
    }
    void OnDisable()
    {
        Character.characterReached -= CheckForNewBackgrounds;
    }

    void LateUpdate()
    {
        float targetPos = player.transform.position.x + xOffset;
        this.transform.position = new Vector3(targetPos, this.transform.position.y, this.transform.position.z);
    }

    void CheckForNewBackgrounds()
    {
        if (BackgroundManager.me.lastBackGround.transform.localPosition.x - this.transform.position.x < 5)
        {
            BackgroundManager.me.GenrateNewBackground();
        }
        if (BackgroundManager.me.lastMonumentBuilding.transform.localPosition.x - this.transform.position.x < 10)
        {
            for (int i = 0; i < 5; i++)
            {
                BackgroundManager.me.GenrateNewMonumentBuilding();
            }
        }
    }

}
