/*
 * A collectible star that reacts to CheckLanding's perfect-landing event by playing its coin
 * animation, then after one second adds StarValue to DataManager.me.CurrentStar and destroys
 * itself.
 */
using UnityEngine;

public class BuildingStars : MonoBehaviour
{
	public int StarValue;
	#region Mono Methods
	private void OnEnable ()
	{
		CheckLanding.OnPerfectLanding += MoveStars;
	}

	private void OnDisable ()
	{
		CheckLanding.OnPerfectLanding -= MoveStars;
	}
	#endregion

	#region Script Methods
	/// <summary>
	/// Unsubscribes early, so this star ignores later perfect landings while staying active.
	/// </summary>
	public void DisbaleBuildingStar ()
	{
		CheckLanding.OnPerfectLanding -= MoveStars;
	} 

	void MoveStars ()
	{
		Vector3 vector3 = Camera.main.ScreenToWorldPoint (DataManager.me.star_GamePlay_text.rectTransform.position);
		gameObject.GetComponent<CoinCollectionAnimation> ().Play ();
		// The coin flight lasts one second; the star's value is added when it ends.
		Invoke ("FadeStar", 1f);
	}

	void FadeStar ()
	{
		DataManager.me.CurrentStar += StarValue;
		Destroy (this.gameObject);
	}
	#endregion

}
