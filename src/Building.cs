/*
 * Unity component holding only public scene references, assignable in the Inspector; it has no
 * methods.
 */
using UnityEngine;


public class Building : MonoBehaviour
{
    public Transform TargetPoint;
    public Transform BridgePoint;
    public Transform[] GiftBoxPos;
    public GameObject[] EnemyGroup;

    public Transform friendSpawnPoint;
    public GameObject slowDownZone;
}
