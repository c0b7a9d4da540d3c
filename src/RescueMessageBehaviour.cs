/*
 * Plays a 4 s scale-up and one-unit rise on this object and destroys it when the scale tween
 * completes. If it is a rescue message, it first spawns a level-started text parented to the
 * camera.
 */
using UnityEngine;
using DG.Tweening;

public class RescueMessageBehaviour : MonoBehaviour
{
    public string RescuedCharacterName;
    public bool isRescueMessage = false;
    private void Start()
    {
        Effect();
    }

    void Update()
    {

    }

    void Effect()
    {
        transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 4f).SetEase(Ease.InElastic).OnComplete(LevelStartMessage);
        transform.DOMoveY(transform.position.y + 1, 4f);
    }

    void LevelStartMessage()
    {

        if (isRescueMessage)
        {
            GameObject LevelMsg = Instantiate(GameManager.me.LevelCompletePrefab);
            // With two rescued friends the text reads " Level 3 Started".
            LevelMsg.GetComponent<TextMesh>().text = " Level " + (DataManager.me.TotalRescuedFriends + 1) + " Started";

            LevelMsg.transform.position = Camera.main.transform.position + new Vector3(0, 3.5f, 2);
            LevelMsg.transform.SetParent(Camera.main.transform);
        }
        Destroy(gameObject); // ... after 4 seconds, destroy this *game object*
    }
}
