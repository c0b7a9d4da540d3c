/*
 * Holds one friend's index, name sprites and rescued flag, and sends the Character on the same
 * object to its start point only once that flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FriendCharacter : MonoBehaviour {
    public int friendIndex;
    public bool isRescued;
    public string CharacterName;
    public Sprite characterNameImg;
    public Sprite characterIndexImg;
    void Start() {

    }
    void ReleaseCharcter() {
        isRescued = true;
    }

    public void StartMovement() {
        if (isRescued) {
            gameObject.GetComponent<Character>().MoveToStartPoint();
        }
    }


}
