/*
 * Moves the camera sideways when GameManager raises followCam, then adds more scenery ahead of it.
 * OnEnable and OnDisable attach and detach ReachToTarget. ReachToTarget tweens only the x position
 * over 0.15 seconds with DOTween. When the tween finishes, CamOnTarget asks BackgroundManager for
 * another background if the last one is less than 5 units ahead, and for five more monument
 * buildings if the last one is less than 10 units ahead. The Transition coroutine makes the same
 * move by lerping, and it also turns input back on.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Camera))]
public class CameraFollow : MonoBehaviour
{
    void OnEnable()
    {
        GameManager.followCam += ReachToTarget;
    }
    private void OnDisable()
    {
        GameManager.followCam -= ReachToTarget;
  
    }


    void ReachToTarget(GameObject target,Vector3 offset)
    {
        // The target x is Camera.main's x plus offset.x, and y and z stay as they are. The target
        // parameter is not read. The final true argument makes DOTween snap the tween to
        // whole-number values.
        transform.DOMove(new Vector3( Camera.main.transform.position.x+offset.x,transform.position.y,transform.position.z) , 0.15f,true).SetEase(Ease.Linear)
        .OnComplete(CamOnTarget);
    }

    void CamOnTarget()
    {
        if (BackgroundManager.me.lastBackGround.transform.localPosition.x - transform.position.x < 5)
        {
            BackgroundManager.me.GenrateNewBackground();
        }
        if (BackgroundManager.me.lastMonumentBuilding.transform.localPosition.x - transform.position.x < 10)
        {
            for (int i = 0; i < 5; i++)
            {
                BackgroundManager.me.GenrateNewMonumentBuilding();
            }
        }
    }


    #region CameraMovementByOwn
    IEnumerator Transition(GameObject target,Vector3 offset)
    {
        Debug.Log("Camer will Move:" + offset);
        float Target = Camera.main.transform.position.x + offset.x;

        while (Mathf.Abs( transform.position.x - Target) > 0.015f)
        {
            
            // Each frame covers 9% of the remaining gap, so the steps shrink. The loop stops
            // within 0.015 units, and the next line then sets x exactly.
            transform.position = Vector3.Lerp(transform.position,new Vector3(Target,transform.position.y,transform.position.z),0.09f);
            yield return new WaitForEndOfFrame();
        }

        transform.position = new Vector3(Target,transform.position.y,transform.position.z);
        GameManager.me.ToggleInputOn();
        if (BackgroundManager.me.lastBackGround.transform.localPosition.x - transform.position.x < 5)
        {
            BackgroundManager.me.GenrateNewBackground();
        }
        if (BackgroundManager.me.lastMonumentBuilding.transform.localPosition.x - transform.position.x < 10)
        {
            for (int i = 0; i < 5; i++)
            {
                BackgroundManager.me.GenrateNewMonumentBuilding();
            }
        }
    }
    #endregion


}
