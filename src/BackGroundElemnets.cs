/*
 * Scrolls a background piece to the left while the character moves, and removes it once it falls
 * far enough behind the camera. The subscriptions made in OnEnable start scrolling on the
 * movement-start event and stop it when the character arrives or the game ends. Every camera-move
 * event checks the distance to the camera again. Child building sprites can also be tinted to
 * match the current theme.
 */
using System.Collections;
using UnityEngine;

public class BackGroundElemnets : MonoBehaviour
{
    public bool isBuilding;
    public float ScrollSpeed;
    public GameObject[] BgBuildings;
    bool canMove;


    private void OnEnable()
    {
        GameManager.moveCam += CheckForDestroy;
        GameManager.characterMovementStarted += StartScrolling;
        Character.characterReached += StopInXDirection;
        GameManager.onGameOverEvent += StopInXDirection;
      
    }

    private void OnDisable()
    {
        GameManager.moveCam -= CheckForDestroy;
        GameManager.characterMovementStarted -= StartScrolling;
        Character.characterReached -= StopInXDirection;
        GameManager.onGameOverEvent -= StopInXDirection;
     
    }

    void StartScrolling()
    {
        canMove = true;
        StartCoroutine(StartMoving());
    }
    IEnumerator  StartMoving()
    {
        while  (canMove)
        {
            // Each step shifts x by ScrollSpeed, and the Lerp with t of 1 returns the target
            // itself, so the move is immediate rather than eased.
            Vector3 newTargetPos = new Vector3(transform.position.x - ScrollSpeed, transform.position.y, transform.position.z);

           transform.position = Vector3.Lerp(transform.position, newTargetPos, 1f);
          // A wait this short resumes on the next frame, so the scroll rate in units per second
          // scales with the frame rate.
          yield return new WaitForSeconds(.001f);
        }
    }
    public void CheckForDestroy()
    {
        if (!isBuilding)
        {
            // Both thresholds are measured from the main camera: 20 units behind it for plain
            // pieces and 35 for buildings. For example, with the camera at x 50, a building at x
            // 14 has an offset of -36 and is destroyed.
            if ((transform.position.x - Camera.main.transform.position.x) < -20f)
            {
                Destroy(gameObject);
            }
        }
        else if (isBuilding)
        {
            if((transform.position.x - Camera.main.transform.position.x) < -35f)
            {
                Destroy(gameObject);
            }
        }
    }

    public void StopInXDirection()
    {
        canMove = false;
        StopCoroutine(StartMoving());
    }

    public void SetColorAccordingToTheme()
    {
        // Only pieces not flagged as buildings tint their BgBuildings children, using the
        // manager's palette indexed by the theme number, which must be a valid index.
        if (!isBuilding)
        {
            for (int i = 0; i < BgBuildings.Length; i++)
            {

                BgBuildings[i].GetComponent<SpriteRenderer>().color = BackgroundManager.me.buildingColors[GameManager.me.themeNo];
            }
        }
    }
}
