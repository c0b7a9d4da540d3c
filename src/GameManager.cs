/*
 * Runs the level flow of a side-scrolling game in which a hero crosses buildings on a bridge that
 * the player raises and drops. Each time the character reaches a building, ChangeBuildingStates
 * promotes the newest building and lays a new bridge. CalculateResult then checks the landing and
 * moves the character. When the character starts walking again, ContinueGame spawns the next
 * building through GenrateNewPillar and prunes old ones. Game over, revive and restart reset the
 * shared state: the static flags, the building and bridge references and the tracking lists. Other
 * scripts reach this class through the static instance and the static events.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Static handle to the active manager, assigned in Awake; the instance that wakes last wins.
	/// </summary>
	public static GameManager me;

	[Header("\t\t\tGameManagement\t\t\t\t\t\t")]
	[Space(20f)]
	public NativeSharing nativeSharing;
	public DifficultyManager difficultyManager;
	public CollectableManager collectableManager;
	public Character character;
	public Transform BuildingParent;
	public Transform bridgeParent;
	public Transform ChildBridgeParent;
	public Transform StarParent;
	[FormerlySerializedAs("PreviousPillar")]
	public GameObject PreviousBuilding;
	[FormerlySerializedAs("CurrentPillar")]
	public GameObject CurrentBuilding;
	public GameObject NextBuilding;
	public GameObject Bridge;
	public GameObject ChildBridge;
	[FormerlySerializedAs("PillarPrefab")]
	public GameObject[] BuildingPrefabs;
	public GameObject BridgePrefab;
	public GameObject MenuObjects;
	public GameObject GameplayObjects;
	[Range(2f, 4f)]
	public float minDistanceBetweenBuildings;
	[Range(4f, 6f)]
	public float maxDistanceBetweenBuildings;
	/// <summary>
	/// Cleared by no code here; RestartGame sets it back to true at the end of every restart.
	/// </summary>
	public static bool LookForIsLastBridgePerfect;
	public NextBuildingHieght nextBuildingHieght;
	public GameTheme gameTheme;
	[Tooltip("Assign RainScript Here. For Control Rain in Runtime")]
	public DigitalRuby.RainMaker.RainScript2D rainScript;
	[Tooltip("Assign RainScript(Snow) Here. For Control Snow in Runtime")]
	public ParticleSystem snowParticle;
	public static bool IsRaining;
	public int CharacterUnlockAfterNoofBuilding;
	public GameObject ChracterRescueTextPrefab;
	public GameObject LevelCompletePrefab;

	[Header("\t\t\t UI Fields\t\t\t\t\t")]
	[Space(20f)]
	public Text gamePlay_score_text;
	public Text gameOver_score_text;

	[Header("\t\t\t Ads Related\t\t\t\t")]
	[Space(20f)]
	public bool isAdsEnabledMaster;
	public bool clickedonRevive;

	[Header("\t\t\tInital Setup\t\t\t\t\t\t")]
	[Space(20f)]
	public Vector3[] StartingBuildingGenrationPoint;
	public Vector3 CameraInitialPoint;
	public Vector3 firstBridgePoint;
	public Vector3 playerInitalPoint;
	public bool isNextBuildingTall;
	[HideInInspector]
	public List<GameObject> genratedStars;

	public GameObject[] Friends;
	public Transform FriendParent;
	public bool OnRescue;
	public int FriendSpawned;
	private int buildingNo;
	public Sprite testingGiftSprite;
	public Transform FriendsParent;
	public bool isImmidiateAfterRevive;
	[SerializeField]
	private ParticleSystem FogParticle;
	public bool isNewGameforSS = true;
	public List<Color> bgColors = new List<Color>();
	/// <summary>
	/// Tracks every spawned bridge, building and child bridge so that DestroyPreviousElements can
	/// prune them and ResetGame can destroy them all.
	/// </summary>
	private List<GameObject> genratedBridges = new List<GameObject>();
	private List<GameObject> genratedBuildings = new List<GameObject>();
	private List<GameObject> genratedChildBridges = new List<GameObject>();

	[FormerlySerializedAs("Pillar")]
	public static bool IsGameOver = false;

	public static bool IsStarEnable = true;
	public delegate void CharacterMovement();

	/// <summary>
	/// None of these three events has a default handler, so raising one with no subscriber throws;
	/// a listener must exist before MoveCharacter, OnGameOver or PlaceCamera runs.
	/// </summary>
	public static event CharacterMovement characterMovementStarted;

	public delegate void GameOver();

	public static event GameOver onGameOverEvent;

	public delegate void MoveCam();

	public static event MoveCam moveCam;


	private void OnEnable()
	{



		// The events are static and outlive this object, so each subscription made here is removed
		// in OnDisable to stop a disabled manager from still receiving calls.
		Character.characterStartwalking +=
			ContinueGame; //method to continue the game after firework animation, called after the last bridge move to next position
		GiftBox.firework += PlayFireWorkSoundMethod;
		Character.characterReached += ChangeBuildingStates;
		Character.characterRescued += ShowRescueBanner;
	}

	private void OnDisable()
	{
		Character.characterStartwalking -= ContinueGame;
		GiftBox.firework -= PlayFireWorkSoundMethod;
		Character.characterReached -= ChangeBuildingStates;
		Character.characterRescued -= ShowRescueBanner;
	}

	/// <summary>
	/// The rescue banner rises over the hero, then announces the next level.
	/// </summary>
	void ShowRescueBanner()
	{
		// The banner has no parent; it is placed 2 units above the character in world space.
		GameObject banner = Instantiate(ChracterRescueTextPrefab);
		banner.transform.position = character.transform.position + new Vector3(0, 2f, 0);
	}

	void CheckLanding_OnGoodLanding()
	{
		// Both landing handlers start the same particle burst and then the delayed triple sound.
		fireworks[0].Play();
		StartCoroutine(PlayFireworkSound());
	}

	void CheckLanding_OnPerfectLanding()
	{
		fireworks[0].Play();
		StartCoroutine(PlayFireworkSound());
	}

	IEnumerator PlayFireworkSound()
	{
		// Waits 0.7 s after the burst starts, then plays the AudioSource three times 0.25 s apart,
		// and only when sound is on.
		yield return new WaitForSeconds(0.7f);
		if (SoundManager.isSoundOn)
		{
			fireworks[0].gameObject.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(0.25f);
			fireworks[0].gameObject.GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(0.25f);
			fireworks[0].gameObject.GetComponent<AudioSource>().Play();
		}
	}

	public void ToggleInputOn()
	{
		MyDebug.Log("Input ON");
		// InputManager.GameInput is a static switch; OnGameOver also turns it off directly.
		InputManager.GameInput = true;
	}

	/**
	 * This method turns the game input off.
	 */
	public void ToggleInputOff()
	{
		MyDebug.Log("Input Off");
		InputManager.GameInput = false;
    }

    /**
	 * This method tells who to follow and how to position the camera.
	 */
    public void PlaceCamera(GameObject g, Vector3 offset)
    {


        // followCam has an empty default handler and is always safe to raise; moveCam has none, so
        // a subscriber is required.
        followCam(g, offset);
        moveCam();
    }

	private void Awake()
	{
		me = this;
	}

	// Use this for initialization
	void Start()
	{
		ChangeTheme();
		// Registers the two buildings and the bridge already placed in the scene, so that
		// ResetGame destroys them like spawned ones.
		genratedBuildings.Add(PreviousBuilding);
		genratedBuildings.Add(CurrentBuilding);
		genratedBridges.Add(Bridge);
		genratedChildBridges.Add(Bridge.GetComponent<Bridge>().ChildBridge);
		// The score starts at zero here; ResetGame sets it to zero again on every restart.
		DataManager.me.Score = 0;
	}

	public  static float GetAngleWithXAxis(Vector3 t1, Vector3 t2)
	{
		// Returns the direction from t1 to t2 in degrees, first mapped into 0 to 360 and then
		// shifted by -90, which gives a range of -90 up to 270. For example, a point straight
		// right gives 0 - 90 = -90, straight up gives 0, and straight down gives -90 + 360 - 90 =
		// 180.
		Vector3 dir = t2 - t1;
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
		if(angle < 0)
		{
			angle += 360;
		}
		return angle - 90;
	}

	private void SetCharcterUnlockDifficulty(int totalCharacterUnlocked)
	{
		// Maps the number of rescued friends to how many buildings lie between friend spawns: 0–1
		// gives 10, 2–3 gives 15, 4–5 gives 20, 6–7 gives 25, and 8 or more gives 30.
		switch(totalCharacterUnlocked)
		{
			case 0:
				CharacterUnlockAfterNoofBuilding = 10;
				break;
			case 1:
				CharacterUnlockAfterNoofBuilding = 10;
				break;
			case 2:
				CharacterUnlockAfterNoofBuilding = 15;
				break;
			case 3:
				CharacterUnlockAfterNoofBuilding = 15;
				break;
			case 4:
				CharacterUnlockAfterNoofBuilding = 20;
				break;
			case 5:
				CharacterUnlockAfterNoofBuilding = 20;
				break;
			case 6:
				CharacterUnlockAfterNoofBuilding = 25;
				break;
			case 7:
				CharacterUnlockAfterNoofBuilding = 25;
				break;
			case 8:
				CharacterUnlockAfterNoofBuilding = 30;
				break;
			case 9:
				CharacterUnlockAfterNoofBuilding = 30;
				break;
			default:
				CharacterUnlockAfterNoofBuilding = 30;
				break;
		}
	}

	public GameObject[] dummyObjects;
    public GameObject CommonBackground;

    public void GenrateNewPillar(GameObject pillarprefab, float distance)
	{
		// Building keeps the newest instance; ChangeBuildingStates later promotes it to
		// CurrentBuilding.
		Building = Instantiate(pillarprefab);
		Building.name = "Building" + pillarNo;
		
		Building.transform.SetParent(BuildingParent);
		genratedBuildings.Add(Building);
		pillarNo++;
		float distBetweenBuilding = distance;
		// Stored for GenrateNewBridge, which uses it as the camera offset one bridge later.
		cameraOffset = new Vector3(distBetweenBuilding, 0, 0);
		// Placed relative to CurrentBuilding, so CurrentBuilding must already point at the
		// building the character stands on.
		Building.transform.position = CurrentBuilding.transform.position + new Vector3(distBetweenBuilding, 0, 0);
		SetCharcterUnlockDifficulty(DataManager.me.TotalRescuedFriends);

		// With an argument of 10, every value Random.Range(0, 10) returns (0 to 9) is below it, so
		// a gift is placed on each new building and its enemies are switched off.
		if(isGiftAvialble(10))
		{
			EnableGift(Building.GetComponent<Building>());

			for (var i = 0; i < Building.GetComponent<Building>().EnemyGroup.Length; i++)
			{
				Building.GetComponent<Building>().EnemyGroup[i].SetActive(false);
			}					
		}
		// pillarNo has already been incremented here. With a threshold of 10, the friend spawns
		// when pillarNo becomes 9, 19, 29 and so on, and the player level rises at the same time.
		if((pillarNo+1)%CharacterUnlockAfterNoofBuilding==0)
		{
			DataManager.me.CurrentPlayerLevel++;
			if (DataManager.me.TotalRescuedFriends < 10)
			{
				MyDebug.LogPurple("New Friend Must be Spawn:");
				// Indexes the scene friends by the rescued count, which this branch limits to 0
				// through 9; the same friend is added to both the rescued and the unrescued lists.
				GameObject freind = FriendsManager.me.FriendsinScene[DataManager.me.TotalRescuedFriends];
				FriendSpawned++;
				freind.name = "Friend" + FriendSpawned;
				freind.transform.position = Building.GetComponent<Building>().friendSpawnPoint.transform.position;
				freind.transform.SetParent(FriendParent);
				freind.SetActive(true);
				FriendsManager.me.RescuedCharcter.Add(freind);
				FriendsManager.me.UnRescuedCharacter.Add(freind);
			}
			else
			{
				StartCoroutine(UIManager.GetView<GamePlayView>().ShowLevelStartMessageafterLevel10());
			}
		}

		// Once ten friends are rescued, the progress bar is hidden for the rest of the run.
		if(DataManager.me.TotalRescuedFriends > 9)
		{
			UIManager.GetView<GamePlayView>().ProgressbarObject.SetActive(false);
		}

		// Disables the old PreviousBuilding's collider and its hazards; ChangeBuildingStates has
		// already shifted the references by this point.
		MakeLastElementStatic();
	}

	#region Character Procesing

	public IEnumerator LerpProgressImage(float target)
	{
		// Raises tempValue by 0.01 each frame and writes it to fillAmount, because a lerp with t =
		// 1 returns its second argument. The last value written is the final step below the
		// target. Starting at 0.5 with a target of 0.55, the values written are 0.50 to 0.54.
		float tempValue = UIManager.GetView<GamePlayView>().ProgressImage.fillAmount;
		
		while (tempValue < target)
		{
			UIManager.GetView<GamePlayView>().ProgressImage.fillAmount=Mathf.Lerp(UIManager.GetView<GamePlayView>().ProgressImage.fillAmount,tempValue, 1);
			tempValue += 0.01f;

			yield return new WaitForEndOfFrame();
		}

		// A reset the character requests is only honoured while fewer than ten friends are
		// rescued, which matches the point where GenrateNewPillar hides the bar.
		if (character.isResetPg)
		{
			if (DataManager.me.TotalRescuedFriends < 10)
			{
				character.ResetProgressBar();
				character.isResetPg = false;
			}
		}
	
		
	}

	#endregion
	#region Genrate New Building

	/// <summary>
	/// After Character Reach,this mthod assing current building to prvious one,and genrate new bridge,rotation
	/// </summary>
	void ChangeBuildingStates()
	{
		// Runs when the character reaches a building. The order matters: references shift first,
		// because the collectables, GenrateNewBridge and the angle all read the new Previous and
		// Current buildings.
		PreviousBuilding = CurrentBuilding;
		PreviousBuilding.GetComponent<Building>().slowDownZone.SetActive(false);
		
		CurrentBuilding = Building;
		collectableManager.GenrateCollectables();

		GenrateNewBridge();

		// The angle runs from the old building's bridge point to the new building's target point.
		// A result above 0 is shifted down by 360, which keeps TargetAngle between -360 and 0; for
		// example, 180 becomes -180.
		TargetAngle = GetAngleWithXAxis(PreviousBuilding.GetComponent<Building>().BridgePoint.transform.position, CurrentBuilding.GetComponent<Building>().TargetPoint.transform.position);

		if (TargetAngle > 0)
		{
			TargetAngle = TargetAngle - 360;
		}
		MyDebug.LogTeal("Target Angle:" + TargetAngle);
		
	}

	/// <summary>
	/// -90 is the angle that GetAngleWithXAxis gives for a target straight to the right;
	/// RestartGame restores it.
	/// </summary>
	public float TargetAngle = -90.0f;

	#region Gift

	bool isGiftAvialble(int probablaityNumber)
	{
		bool isSpawn = false;
		// Random.Range with integer bounds excludes the upper bound, so the chance is
		// probablaityNumber out of 10.
		int randomValue = UnityEngine.Random.Range(0, 10);
		if (randomValue < probablaityNumber)
		{
			isSpawn = true;
		}
		else
		{
			isSpawn = false;
		}
		return isSpawn;
	}
	public GameObject[] GiftBoxPrefab;
	public AnimationClip[] giftboxAnimations;

	/// <summary>
	/// Instnatiate giftBox at one of the gift point
	/// </summary>
	void EnableGift(Building currentBuilding)
	{
		// Chooses gift position 0 or 1, so Building.GiftBoxPos needs at least two entries; the box
		// becomes a child of the building and is removed when the building is destroyed.
		int chooseRandGiftPos = UnityEngine.Random.Range(0, 2);
		GameObject giftbox = Instantiate(GiftBoxPrefab[UnityEngine.Random.Range(0, GiftBoxPrefab.Length)]);
		giftbox.transform.position = currentBuilding.GiftBoxPos[chooseRandGiftPos].transform.position;
		giftbox.transform.SetParent(currentBuilding.gameObject.transform);
	}

	#endregion

	void MakeLastElementStatic()
	{
		// Clearing the tag and the collider keeps the passed building from counting as ground for
		// the character.
		PreviousBuilding.gameObject.tag = "Untagged"; //To avoid isGrounded in player Controller
		PreviousBuilding.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		PreviousBuilding.GetComponent<Building>().slowDownZone.SetActive(false);
		if (PreviousBuilding.GetComponentInChildren<EnemyCharacter>())
		{
			PreviousBuilding.GetComponentInChildren<EnemyCharacter>().DisableEnemyFall();
		}
		if(PreviousBuilding.GetComponentInChildren<Rope>())
		{
			PreviousBuilding.GetComponentInChildren<Rope>().DisableRope();
		}

		if(PreviousBuilding.GetComponentInChildren<BuildingStars>())
		{
			PreviousBuilding.GetComponentInChildren<BuildingStars>().DisbaleBuildingStar();
		}

		if (PreviousBuilding.GetComponentInChildren<GiftBox>())
		{
			// Removes only the GiftBox component; the gift's GameObject stays on the building.
			Destroy(PreviousBuilding.GetComponentInChildren<GiftBox>());
		}
	}

	/// <summary>
	/// This method will calculate the next Position 
	/// </summary>
	/// <returns> it returns next pillar's x position</returns>
	float FinalXposofPillar()
	{
		// Adds a random gap between the min and max distances to the current x; with x = 10 and a
		// range of 2 to 4, the result lies between 12 and 14. The starting value of 4 is always
		// overwritten.
		float FinalX = 4f;
		float PillarDistance = UnityEngine.Random.Range(minDistanceBetweenBuildings, maxDistanceBetweenBuildings);

		FinalX = CurrentBuilding.transform.position.x + PillarDistance;
		return FinalX;
	}

	#endregion

	#region Bridge

	/// <summary>
	/// Removes the collider and bridge component from the last bridge,
	/// genrate new bridge prefab and place camera
	/// </summary>
	public void GenrateNewBridge()
	{
		// The old bridge keeps its sprite but loses its collider and Bridge logic, so it stays in
		// place as scenery.
		Destroy(Bridge.GetComponent<Collider2D>());
		Destroy(Bridge.GetComponent<Bridge>());

		CurrentBridge = Instantiate(BridgePrefab);
		CurrentBridge.transform.SetParent(bridgeParent);
		genratedBridges.Add(CurrentBridge);
		Bridge = CurrentBridge;
		
		ChildBridge = Bridge.GetComponent<Bridge>().ChildBridge;
		genratedChildBridges.Add(ChildBridge);
		CurrentBridge.transform.position = PreviousBuilding.GetComponent<Building>().BridgePoint.transform.position;

		// Uses lastOffset, the offset stored by the previous call, and then stores the offset set
		// by the latest GenrateNewPillar. The camera therefore always follows one bridge behind
		// the newest spacing; RestartGame seeds it with (4, 0, 0).
		PlaceCamera(CurrentBridge, lastOffset);
		
		lastOffset = cameraOffset;

		// Compares the heights of the two bridge points. A taller next building limits the bridge
		// to the exact distance to its target point, an equal height sets the limit to 10, and a
		// shorter one keeps the limit the prefab has.
		if (PreviousBuilding.GetComponent<Building>().BridgePoint.position.y <
		    CurrentBuilding.GetComponent<Building>().BridgePoint.position.y)
		{
			nextBuildingHieght = NextBuildingHieght.tall;
			isNextBuildingTall = true;
			float newBridgeSize = Vector3.Distance(
				PreviousBuilding.GetComponent<Building>().BridgePoint.position,
				CurrentBuilding.GetComponent<Building>().TargetPoint.position);
			Bridge.GetComponent<Bridge>().BridgeLimit = newBridgeSize;
			MyDebug.LogPurple("BridgeDist:" + newBridgeSize);
		}

		else if (PreviousBuilding.GetComponent<Building>().BridgePoint.position.y >
		         CurrentBuilding.GetComponent<Building>().BridgePoint.position.y)
		{
			nextBuildingHieght = NextBuildingHieght.small;
			isNextBuildingTall = false;
			MyDebug.LogPurple("Small Building");
		}

		else
		{
			nextBuildingHieght = NextBuildingHieght.equal;
			isNextBuildingTall = false;
			Bridge.GetComponent<Bridge>().BridgeLimit = 10f;
		}
		
		// The new bridge is left at its initial steady state, waiting for player input.
		Bridge.GetComponent<Bridge>().bridgeState = BridgeState.IntialSteady;
	}

	/// <summary>
	/// Check for collsion of child bridge and current bridge handles game over,
	/// at the end call charcter move method
	/// </summary>
	public void CalculateResult()
	{
		// On a taller building the landing test uses the child bridge's checker; otherwise it uses
		// the main bridge's checker. The character moves in every branch, and a failed landing
		// only sets IsGameOver and moves the bridge sprite to the Buildings sorting layer.
		if (isNextBuildingTall)
		{
			if (ChildBridge.GetComponentInChildren<CheckLanding>().IsOnBuilding())
			{
				MoveCharacter();
			}

			else
			{
				IsGameOver = true;
				CurrentBridge.GetComponent<SpriteRenderer>().sortingLayerName = "Buildings";
				MoveCharacter();
			}
		}

		else if (Bridge.GetComponentInChildren<CheckLanding>().IsOnBuilding())
		{
			MoveCharacter();
		}

		else
		{
			IsGameOver = true;
			if(CurrentBridge != null && CurrentBridge.GetComponent<SpriteRenderer>() != null)
				CurrentBridge.GetComponent<SpriteRenderer>().sortingLayerName = "Buildings";
			MoveCharacter();
		}
	}

	#endregion

	#region FireWork

	public ParticleSystem[] fireworks;

	public void PlayFireWorkSoundMethod()
	{
		// Chains two rounds: sounds at 0.7, 0.95 and 1.2 s, then after a further 0.1 s
		// FireWorkSecondRound replays the particle and the same three-sound pattern.
		StartCoroutine(PlayFireworkSoundR());
	}

	IEnumerator PlayFireworkSoundR()
	{
		MyDebug.LogGreen("In Firework Sound");
		yield return new WaitForSeconds(0.7f);
		if (SoundManager.isSoundOn)
		{
			MyDebug.LogBlue("FireWork SOund");
			SoundManager.instance.PlayFireWorkSound();
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayFireWorkSound();
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayFireWorkSound();
		}

		yield return new WaitForSeconds(0.1f);
		StartCoroutine(FireWorkSecondRound());
	}

	IEnumerator FireWorkSecondRound()
	{
		fireworks[0].Play();
		yield return new WaitForSeconds(0.7f);
		if (SoundManager.isSoundOn)
		{
			MyDebug.LogBlue("FireWork SOund");
			SoundManager.instance.PlayFireWorkSound();
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayFireWorkSound();
			yield return new WaitForSeconds(0.25f);
			SoundManager.instance.PlayFireWorkSound();
		}
	}

	#endregion

	public GameObject CurrentBridge;

	#region GameOver

	public IEnumerator GameOverScreenTransition()
	{
		SoundManager.instance.PlayerFallSound();
		// The gameplay root, the background and the camera shake for 0.5 s. After a 1 s wait, a
		// revive offer appears only when a reward ad is ready and ads are enabled; otherwise the
		// game over screen opens at once.
		GameplayObjects.transform.DOShakePosition(0.5f, 0.1f, 5, 90);
		CommonBackground.transform.DOShakePosition(0.5f, 0.1f, 5, 90);
		Camera.main.transform.DOShakePosition(0.5f, 0.65f, 7, 90);
		yield return new WaitForSeconds(1f);

		MyDebug.LogBlue("Ad Status:" + AdsManager.me.IsRewardAdReady() + ">>" + isAdsEnabledMaster);
		if (AdsManager.me.IsRewardAdReady() && isAdsEnabledMaster)
		{
			MyDebug.LogBlue("IN REVIVE POPUP");
			UIManager.GetView<GamePlayView>().RevivePopup.SetActive(true);
			// Cleared before the timer starts, so that a click left over from an earlier game over
			// cannot cancel this countdown.
			clickedonRevive = false;
			StartCoroutine(StartAdPopUpTimer());
		}
		else
		{
			ShowGameOverScreen();
		}
	}

	IEnumerator StartAdPopUpTimer()
	{
		float time = 0f;
		UIManager.GetView<GamePlayView>().videoIcon.rectTransform.localScale = Vector3.one;
		// The video icon pulses between scale 1 and 1.2 for 25 one-second yoyo loops, and
		// ResetVideoIcon restores its scale when the tween ends.
		UIManager.GetView<GamePlayView>().videoIcon.rectTransform.DOScale(1.2f, 1f).SetLoops(25, LoopType.Yoyo).SetRecyclable(true).OnComplete(() => ResetVideoIcon());
			
		// time grows by 0.01 for each wait of at least one frame, so the bar fills as time / 3 and
		// the offer closes after 300 steps unless the revive button sets clickedonRevive.
		while (time <3f && !clickedonRevive)
		{
			
			UIManager.GetView<GamePlayView>().timerBar.fillAmount = time / 3f;
			yield return new WaitForSeconds(0.01f);
			time += 0.01f;
		}

		// The check prevents a second ShowGameOverScreen when CloseRevivePopUp or a revive has
		// already ended the countdown.
		if(!clickedonRevive)
		ShowGameOverScreen();
	}

	private void ResetVideoIcon()
	{
		UIManager.GetView<GamePlayView>().videoIcon.rectTransform.localScale = Vector3.one;
	}

	public void CloseRevivePopUp()
	{
		ShowGameOverScreen();
		// Setting the flag stops StartAdPopUpTimer from opening the game over screen again.
		clickedonRevive = true;
	}

	void ShowGameOverScreen()
	{
		UIManager.GetView<GamePlayView>().RevivePopup.SetActive(false);

		UIManager.GetView<GamePlayView>().Hide();
		UIManager.GetView<GameOverView>().Show();
		// Clears the snow and fog particles still on screen so they don't stay visible behind the
		// game over view.
		snowParticle.Clear();
		FogParticle.Clear();
		MyDebug.LogBlue("GameOver");
		// Invoke finds the method by its name string, so renaming ShowGameOverAd breaks this call
		// without any compile error.
		Invoke("ShowGameOverAd", 1f);
	}

	void ShowGameOverAd()
	{
		AdsManager.me.ShowGameOverAd();
	}
		

	/// <summary>
	/// On game over called all objects having animation set to fall.
	/// Invoke onGameOverEvent event.
	/// </summary>
	public void OnGameOver()
	{
		// Takes the share screenshot first, before the falling animations and physics change the
		// scene.
		nativeSharing.Screenshot(true);
		character.char_Animation.StartFallingAnimation();
		for (var i = 0; i < FriendsManager.me.RescuedCharcter.Count; i++)
		{
			FriendsManager.me.RescuedCharcter[i].GetComponent<CharacterAnimation>().StartFallingAnimation();
			// Each rescued friend gets a Rigidbody2D with half gravity so it falls with the hero,
			// and its movement flags are cleared; RevivePlayer removes these bodies again.
			FriendsManager.me.RescuedCharcter[i].gameObject.AddComponent<Rigidbody2D>();
			FriendsManager.me.RescuedCharcter[i].gameObject.GetComponent<Rigidbody2D>().gravityScale=0.5f;
			FriendsManager.me.RescuedCharcter[i].GetComponent<Character>().canMovetoStartPoint = false;
			FriendsManager.me.RescuedCharcter[i].GetComponent<Character>().canMovetoNextStartPoint = false;
			FriendsManager.me.RescuedCharcter[i].GetComponent<Character>().canMovetoNextBuilding = false;
		}
		character.canFlip = false;
		character.characterState = CharacterState.dead;
		MyDebug.LogRed("GameOVer Called");
		onGameOverEvent();
		SoundManager.instance.PlayerShoutingSound();
		SoundManager.instance.PlayDeath();
		InputManager.GameInput = false;
		// Reports the run's score to Facebook but sends the best score to the leaderboard.
		FacebookHandler.instance.ScoreOnGameOver(DataManager.me.Score);
		//SubmitScore can be called on game over
		LeaderboardScript.me.SubmitScore(DataManager.me.BestScore);
		// A dynamic body with half gravity makes the hero fall; the Buildings layer changes its
		// draw order while it falls.
		character.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
		character.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.5f;
		character.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Buildings";
	}

	/// <summary>
	/// Both events start with an empty handler, so raising them with no subscriber is safe.
	/// </summary>
	public static event System.Action<GameObject, Vector3> followCam =
		delegate(GameObject a, Vector3 b) { };

	public static event System.Action<float> MovetoTarget =
		delegate(float a) { };
	#endregion

	#region Revive

	public void RevivePlayer()
	{
		// Makes the next ContinueGame skip building generation, because the building ahead already
		// exists after a revive.
		isImmidiateAfterRevive = true;
		GameManager.IsGameOver = false;
		// Taking the absolute y scale and clearing flipY and the rotation undoes an upside-down
		// flip; a static body with zero gravity stops the fall.
		float yScale = Mathf.Abs(character.transform.localScale.y);
		character.transform.localScale = new Vector3(character.transform.localScale.x,yScale , character.transform.localScale.z);
		character.transform.eulerAngles = Vector3.zero;
		character.GetComponent<SpriteRenderer>().flipY = false;
		character.characterFlipState = CharacterFlipState.NotFlipped;
		character.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
		character.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
		character.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
		// The hero is put back on the building it started from, at that building's friend spawn
		// point.
		character.gameObject.transform.position = PreviousBuilding.GetComponent<Building>().friendSpawnPoint.transform.position;
		
		// Removes only the sprites of the failed bridge and child bridge, then GenrateNewBridge
		// strips their colliders and lays a fresh bridge from the same building.
		Destroy(Bridge.GetComponent<SpriteRenderer>());
		Destroy(ChildBridge.GetComponent<SpriteRenderer>());
		GenrateNewBridge();

		character.GetComponentInChildren<CharacterAnimation>().StartIdleAnimation();


		for (int i = 0; i < FriendsManager.me.RescuedCharcter.Count; i++)
		{
			Destroy(FriendsManager.me.RescuedCharcter[i].GetComponent<Rigidbody2D>());
			// Friends line up to the hero's left, 0.12 units for each step of friendIndex; a
			// friendIndex of 2 places a friend 0.24 units behind.
			FriendsManager.me.RescuedCharcter[i].transform.position = new Vector3(character.transform.position.x - 0.12f * FriendsManager.me.RescuedCharcter[i].GetComponent<FriendCharacter>().friendIndex, character.gameObject.transform.position.y, character.gameObject.transform.position.z);
			FriendsManager.me.RescuedCharcter[i].GetComponent<CharacterAnimation>().StartIdleAnimation();
			FriendsManager.me.RescuedCharcter[i].transform.eulerAngles = Vector3.zero;

		}
		if (FriendsManager.me.UnRescuedCharacter.Count>0)
		{
			Destroy(FriendsManager.me.UnRescuedCharacter[0].GetComponent<Rigidbody2D>());

			// When pillarNo is a multiple of the threshold, the waiting friend goes to
			// CurrentBuilding; otherwise it goes to the last building in genratedBuildings.
			if (pillarNo % CharacterUnlockAfterNoofBuilding == 0)
			{
				FriendsManager.me.UnRescuedCharacter[0].transform.position= CurrentBuilding.GetComponent<Building>().friendSpawnPoint.transform.position;
			}
			else
			{
				FriendsManager.me.UnRescuedCharacter[0].transform.position = genratedBuildings[genratedBuildings.Count - 1].GetComponent<Building>().friendSpawnPoint.transform.position;
			}

			FriendsManager.me.UnRescuedCharacter[0].GetComponent<CharacterAnimation>().StartHandWaveAnimation();
		}

		UIManager.GetView<GameOverView>().Hide();
		UIManager.GetView<GamePlayView>().Show();
	}
	#endregion

	#region Other Method

	IEnumerator RotateBridgeAtGameOver(GameObject bridge)
	{
		// Starts from the quaternion's z component, not from an angle, and steps down by one each
		// frame until the value passes -179, which takes about 180 frames. The null check skips
		// the assignment once the bridge is destroyed.
		float zAngle = bridge.transform.rotation.z;
		MyDebug.LogGreen(zAngle);
		while (zAngle > -179)
		{
			zAngle--;

			if(bridge)
				bridge.transform.rotation = Quaternion.Lerp(
					new Quaternion(Bridge.transform.eulerAngles.x, bridge.transform.eulerAngles.y,
						bridge.transform.eulerAngles.z, 1f),
					new Quaternion(Bridge.transform.eulerAngles.x, bridge.transform.eulerAngles.y, zAngle, 1f), 1.0f);
			yield return new WaitForEndOfFrame();
		}
	}

	void MoveCharacter()
	{
		// characterMovementStarted has no default handler and needs a subscriber.
		character.MoveToStartPoint();

		characterMovementStarted();
	}

	public void ContinueGame()
	{

		if(isImmidiateAfterRevive)
		{
			isImmidiateAfterRevive = false;
		}
		else
		{
		// The difficulty manager picks both the prefab and the gap from the current score; pruning
		// runs after the new building is added to the list.
		GenrateNewPillar(difficultyManager.NextBuildingToSpawn(DataManager.me.Score),	difficultyManager.NextDistanceforBuilding(DataManager.me.Score));
		DestroyPreviousElements();
		}
	}



	float CalculatePillarDistance(GameObject previousPillar, GameObject currentPillar)
	{
		float xposPiD = previousPillar.transform.position.x;
		float xposPcD = currentPillar.transform.position.x;
		// Gives the signed horizontal gap, which is negative when the second object lies left of
		// the first.
		float Distance = xposPcD - xposPiD;
		return Distance;
	}

	float CalculatePillarWidth(GameObject Pillar)
	{
		// Treats the x scale as the width, which only holds for a sprite one unit wide.
		float pillarwidth = Pillar.transform.localScale.x;
		return pillarwidth;
	}

	void DestroyPreviousElements()
	{
		// Keeps the newest 3 bridges and the newest 4 buildings. With 6 bridges, indices 0 to 2
		// are destroyed and 3 to 5 remain. Destroyed entries stay in the lists until ResetGame
		// clears them.
		if (genratedBridges.Count > 3)
		{
			for (int i = 0; i < genratedBridges.Count - 3; i++)
			{

				Destroy(genratedBridges[i]);
			}

		}

		if (genratedBuildings.Count > 4)
		{
			for (int i = 0; i < genratedBuildings.Count - 4; i++)
			{

				Destroy(genratedBuildings[i]);
			}

		}



	}

	private void ChangeTheme()
	{
		// The integer overload excludes 5, so themeNo is between 0 and 4.
		themeNo = Random.Range(0, 5);
	}

	public void ResetGame()
	{
		// Destroys every tracked object and empties the lists. The character is returned to an
		// idle, upright, static state, and the score and IsGameOver are reset. RestartGame calls
		// this before it builds a new level.
		FriendsManager.me.RescuedCharcter.Clear();
		for (int i = 0; i < genratedBridges.Count; i++)
		{
			Destroy(genratedBridges[i]);
		}

		for (int i = 0; i < genratedBuildings.Count; i++)
		{
			Destroy(genratedBuildings[i]);
		}

		for (int i = 0; i < genratedChildBridges.Count; i++)
		{
			Destroy(genratedChildBridges[i]);
		}

		for (int i = 0; i < genratedStars.Count; i++)
		{
			// Stars may already be destroyed by other code, so null entries are skipped.
			if (genratedStars[i] != null)
			{
				Destroy(genratedStars[i]);
			}
		}
		genratedBridges.Clear();
		genratedBuildings.Clear();
		genratedChildBridges.Clear();
		genratedStars.Clear();
		BackgroundManager.me.RemoveAllObjects();
		DataManager.me.Score = 0;
		IsGameOver = false;
		// The absolute y scale undoes any negative scale left by a flip.
		float characterscale = Mathf.Abs(character.transform.localScale.y);
		character.GetComponent<Rigidbody2D>().gravityScale = 0;
		character.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
		character.transform.localScale = new Vector3(character.transform.localScale.x, characterscale, character.transform.localScale.z);
		character.GetComponent<SpriteRenderer>().flipY = false;

		character.characterFlipState = CharacterFlipState.NotFlipped;
		character.canFlip = false;
		character.characterState = CharacterState.Idle;
	}

	#endregion

	#region RestartGame



	public int themeNo;
	public GameObject CamBgImage;

	/// <summary>
	/// Holds the most recently spawned building until ChangeBuildingStates makes it current.
	/// </summary>
	private GameObject Building;
	public int pillarNo;
	/// <summary>
	/// Matches the value RestartGame resets it to, so the first camera placement uses a 4-unit x
	/// offset.
	/// </summary>
	private Vector3 lastOffset = new Vector3(4, 0, 0);
	private Vector3 cameraOffset;

	/// <summary>
	/// Upon restart game called reset game and reassign values
	/// </summary>
	public void RestartGame()
	{
		// The order matters: ResetGame must clear the old level before the two starting buildings
		// and the first bridge are created.
		isNewGameforSS = true;
		DataManager.me.HighScoreForSession = true;
		nativeSharing.ScreenshotPopup_GamePlay.SetActive(false);
		nativeSharing.ScreenshotPoup.SetActive(false);
		UIManager.GetView<GamePlayView>().ResetPosofSsWindow();
		ResetGame();
		// Builds both starting buildings from the first prefab at the first two generation points,
		// so StartingBuildingGenrationPoint needs at least two entries.
		for (int i = 0; i < 2; i++)
		{
			GameObject pillar = Instantiate(BuildingPrefabs[0]);
			pillar.transform.position = StartingBuildingGenrationPoint[i];
			pillar.name = "Starting Building" + i;
			genratedBuildings.Add(pillar);
			if (i == 0)
			{
				PreviousBuilding = pillar;
				// The first building is untagged and its enemies are switched off, so it is never
				// treated as ground or as a threat.
				pillar.tag = "Untagged";

				for (var j = 0; j < pillar.GetComponent<Building>().EnemyGroup.Length; j++)
				{
					pillar.GetComponent<Building>().EnemyGroup[j].SetActive(false);
				}
			}
			else if (i == 1)
			{
				CurrentBuilding = pillar;
			}

			pillar.transform.SetParent(BuildingParent);
		}

		character.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
		character.gameObject.transform.position = playerInitalPoint;
		character.gameObject.transform.eulerAngles = Vector3.zero;

		FriendsManager.me.SetUnlockedFreindsInPrevoiusGames(true);

		character.canGenrateNewBuilding = true;

		// Each waiting friend is hidden, marked unrescued in both of its components and given a
		// gravity-free Rigidbody2D. The list is then emptied.
		if (FriendsManager.me.UnRescuedCharacter.Count > 0)
		{
			for (int i = 0; i <FriendsManager.me.UnRescuedCharacter.Count; i++)
			{
				FriendsManager.me.UnRescuedCharacter[i].transform.SetParent(FriendParent);
				FriendsManager.me.UnRescuedCharacter[i].GetComponent<CharacterAnimation>().isRescued = false;
				FriendsManager.me.UnRescuedCharacter[i].GetComponent<FriendCharacter>().isRescued = false;
				FriendsManager.me.UnRescuedCharacter[i].SetActive(false);
				FriendsManager.me.UnRescuedCharacter[i].gameObject.AddComponent<Rigidbody2D>();
				FriendsManager.me.UnRescuedCharacter[i].gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
				FriendsManager.me.UnRescuedCharacter[i].GetComponent<CharacterAnimation>().StartHandWaveAnimation();
			}
		}


		if (FriendsManager.me.RescuedCharcter.Count >0)
		{
			for (int i = 0; i < FriendsManager.me.RescuedCharcter.Count; i++)
			{
				FriendsManager.me.RescuedCharcter[i].GetComponent<CharacterAnimation>().StartIdleAnimation();
				FriendsManager.me.RescuedCharcter[i].gameObject.AddComponent<Rigidbody2D>();
				FriendsManager.me.RescuedCharcter[i].gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
				FriendsManager.me.RescuedCharcter[i].transform.eulerAngles = Vector3.zero;
				// Rescued friends are reset to idle and upright, with a fresh zero-gravity body
				// and a walking speed of 3.5.
				FriendsManager.me.RescuedCharcter[i].GetComponent<Character>().characterSpeed = 3.5f;
			}
		}

		FriendsManager.me.UnRescuedCharacter.Clear();
		character.gameObject.GetComponent<Character>().char_Animation.StartIdleAnimation();
		// The first bridge is placed at the fixed firstBridgePoint, not at a building's bridge
		// point, and the camera returns to its fixed start position.
		GameObject g = Instantiate(BridgePrefab);
		g.transform.position =  firstBridgePoint;
		genratedBridges.Add(g);
		Bridge = g;
		ChildBridge = g.GetComponent<Bridge>().ChildBridge;
		 Camera.main.transform.position = CameraInitialPoint;
		lastOffset = new Vector3(4, 0, 0);
		// The counters and the height state go back to the values Start relies on, so the first
		// GenrateNewPillar call names its building Building0.
		pillarNo = 0;
		isNextBuildingTall = false;
		nextBuildingHieght = NextBuildingHieght.equal;
		TargetAngle = -90.0f;


		character.SetHelmeteInGamePlay(DataManager.me.currentHalmet);
		ChangeTheme();

		BackgroundManager.me.GenrateFirstTimeObjects();

		LookForIsLastBridgePerfect = true;
	}
	#endregion

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			// Setting the time scale to zero stops time-based play while the app is paused;
			// resuming always sets it back to 1.
			Time.timeScale = 0;
		}

		else
		{
			Time.timeScale = 1;
		}

	}

	#region PERFECT LANDING

	private float bridgeSize;

	public bool IsBetween(float pillarCenter, float PillarWidth)
	{
		// The window is the centre-to-centre gap plus or minus half the width. With a gap of 5 and
		// a width of 1, a landing counts when 4.5 < bridge length < 5.5, and both bounds are
		// exclusive.
		float pillarmin = CalculatePillarDistance(PreviousBuilding, CurrentBuilding) - PillarWidth / 2;
		float pillarmax = CalculatePillarDistance(PreviousBuilding, CurrentBuilding) + PillarWidth / 2;
		// The bridge's y scale serves as its length.
		bridgeSize = Bridge.transform.localScale.y;
		if (bridgeSize > pillarmin && bridgeSize < pillarmax)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	#endregion

	#region Generic Method

	public static void LookAt2D(Transform objtoRotate, Vector3 target)
	{

		// Rotates about the z axis so that the object's local x axis points at the target; unlike
		// GetAngleWithXAxis, there is no -90 shift.
		Vector3 dir = target - objtoRotate.position; // get point direction relative to pivot
		float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg; // get angle in degrees
		objtoRotate.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}

	#endregion
}
