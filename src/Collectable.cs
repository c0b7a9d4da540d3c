/*
 * Marks a star as collected when the player touches it, playing a sound and an animation. The
 * saved star count goes up only when Character.characterReached fires, and every subscribed
 * collectable is then destroyed, collected or not.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {
    /// <summary>
    /// Set on the player's touch and cleared once counted, so each star adds at most one to the
    /// saved count.
    /// </summary>
    bool isCollected;
    private void OnEnable() {
        Character.characterReached += CheckForStarIncrement;
    }
    private void OnDisable() {
        Character.characterReached -= CheckForStarIncrement;
    }
    private void OnTriggerEnter2D(Collider2D other) {
        if (GameManager.me.character.characterState == CharacterState.dead) {
            return;
        }
        MyDebug.LogBlue("Triggered" + other.gameObject.tag);
        if (other.gameObject.tag == "Player") {
            isCollected = true;
            SoundManager.instance.PlayCollectStarSound();
            GetComponent<CoinCollectionAnimation>().Play();
        }
    }
    private void CheckForStarIncrement() {
        if (isCollected) {
            DataManager.me.CurrentStar++;
            isCollected = false;
        }
        Destroy(gameObject);
    }
}
