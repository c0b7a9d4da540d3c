/*
 * Holds a ribbon prefab and a color palette. The nested Ribbon clones the prefab under a container
 * at a world position and tints it. It also gives the clone a random tilt, spin speed and
 * direction, and a downward move amount.
 */
using UnityEngine;

public class RibbonEffect : MonoBehaviour
{
    [SerializeField] Transform pfRibbion;
    [SerializeField] Color[] colorArray;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private class Ribbon
    {

        Transform transform;
        Vector3 positon;
        Vector3 anchoredPosition;
        Vector3 euler;
        float eulerSpeed;
        Vector2 moveAmount;
        float minimumY;

        public Ribbon(Transform prefab, Transform conatainer, Vector3 anchoredPosition, Color color, float minimumY)
        {

            this.minimumY = minimumY;

            // Instantiate is reachable here because the nested class inherits access to Object's
            // static methods.
            transform = Instantiate(prefab, conatainer);
            transform.position = anchoredPosition;
            positon = transform.localPosition;
            euler = new Vector3(0, 0, Random.Range(0, 360f));
            eulerSpeed = Random.Range(100f, 200);
            // The integer Range returns 0 or 1, so the spin is reversed half the time, giving plus
            // or minus 100 to 200.
            eulerSpeed *= Random.Range(0, 2) == 0 ? 1f : -1f;

            transform.localEulerAngles = euler;

            // Float overload, so y falls between -150 and -50.
            moveAmount = new Vector2(0, Random.Range(-50, -150f));
            transform.GetComponent<SpriteRenderer>().color = color;
        }
    }
}
