/*
 * Singleton that tracks which friend characters are rescued, restores them from the saved count at
 * start or on restart, and moves a rescued friend when Character raises FriendFollow. Saved
 * friends are taken from the front of FriendsinScene, so its order is the rescue order.
 * NewFriendRescued expects the new friend to be at index TotalRescuedCharacter of RescuedCharcter
 * already.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FriendsManager : MonoBehaviour {
    public static FriendsManager me;
    public int TotalRescuedCharacter;
    public List<GameObject> UnRescuedCharacter = new List<GameObject>();
    public List<GameObject> RescuedCharcter = new List<GameObject>();

    public Sprite[] CharacterNames;
    public Sprite[] CharacterLevelIndexes;

    FriendCharacter nextToRescue;
    public GameObject[] FriendsinScene;
    public Vector3 targetStartPointForFriends, targetPointforFriendstoNextbuilding;
    public int animationState;
    Vector3 tempPos;
    int charIndex;
    void Awake() {
        me = this;
    }
    void OnEnable() {
        Character.FriendFollow += Character_FriendFollow;
    }
    void OnDisable() {
        Character.FriendFollow -= Character_FriendFollow;
    }
    void Start() {
        MyDebug.LogBlue("Unlocked Friend At Start:" + DataManager.me.TotalRescuedFriends);
        SetUnlockedFreindsInPrevoiusGames(false);
    }
    public void SetUnlockedFreindsInPrevoiusGames(bool isFromRestart) {
        if (DataManager.me.TotalRescuedFriends > 0) {
            TotalRescuedCharacter = DataManager.me.TotalRescuedFriends;
            // The saved count must not exceed the length of FriendsinScene.
            for (int i = 0; i < TotalRescuedCharacter; i++) {
                RescuedCharcter.Add(FriendsinScene[i]);
                if (!isFromRestart) {
                    // On first load, each friend is mirrored by negating its x scale; on restart
                    // it is instead put back under this object.
                    FriendsinScene[i].transform.localScale = new Vector3(FriendsinScene[i].transform.localScale.x * -1, FriendsinScene[i].transform.localScale.y, FriendsinScene[i].transform.localScale.z);

                }
                if (isFromRestart) {
                    FriendsinScene[i].transform.SetParent(gameObject.transform);
                }

                FriendsinScene[i].GetComponent<CharacterAnimation>().isRescued = true;
                FriendsinScene[i].GetComponent<FriendCharacter>().isRescued = true;

                // Toggling the object runs OnDisable and then OnEnable on its components after
                // both rescued flags have been set.
                FriendsinScene[i].SetActive(false);
                FriendsinScene[i].SetActive(true);
            }
            for (int i = 0; i < RescuedCharcter.Count; i++) {
                charIndex = RescuedCharcter[i].GetComponent<FriendCharacter>().friendIndex;
                // Lines up the friends to the left of the player by index: a friend with
                // friendIndex 3 stands 0.36 units to the left on x.
                RescuedCharcter[i].gameObject.transform.position = GameManager.me.character.transform.position - new Vector3(charIndex * 0.12f, 0, 0);

            }
        }
    }
    // Update is called once per frame
    void Update() {
    }

    public void NewFriendRescued() {
        // Reads the friend at index TotalRescuedCharacter before the count is raised, so with 2
        // friends already rescued, the new one must already be at index 2.
        RescuedCharcter[TotalRescuedCharacter].GetComponent<Character>().canMoveForClosePosition = true;
        RescuedCharcter[TotalRescuedCharacter].GetComponent<FriendCharacter>().isRescued = true;
        RescuedCharcter[TotalRescuedCharacter].GetComponent<Character>().char_Animation.StartIdleAnimation();
        TotalRescuedCharacter++;
        // The head of the unrescued list is taken to be the friend just rescued.
        UnRescuedCharacter.RemoveAt(0);
        DataManager.me.TotalRescuedFriends = TotalRescuedCharacter;
        MyDebug.LogGreen("Total Character Rescued" + TotalRescuedCharacter);
    }

    void Character_FriendFollow(int charcterToStartFollow) {
        MyDebug.LogGreen("In Frien FOllow:" + charcterToStartFollow);
        // Indexes at or past the end of the rescued list are ignored.
        if (RescuedCharcter.Count > charcterToStartFollow) {
            RescuedCharcter[charcterToStartFollow].GetComponent<FriendCharacter>().StartMovement();
        }
    }

}
