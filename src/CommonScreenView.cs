/*
 * A View subclass that adds nothing: its Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CommonScreenView : View
{
    private void Start()
    {
    }

    void Update()
    {

    }
}
