using UnityEngine;

/// <summary>
/// Removes its object 3 seconds after it starts, whatever else happens.
/// </summary>
public class SelfDestroyer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, 3f);
    }
}
