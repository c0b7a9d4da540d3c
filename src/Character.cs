/*
 * Moves a character, either the player or a rescued friend, through three legs for each building:
 * to the previous building's bridge point, across the bridge, then to the current building's
 * bridge point. Starting a leg sets a flag and a CharacterState. Update then walks toward the
 * stored target until it reaches it exactly, and the arrival code starts the next leg. After the
 * third leg, scoring, rescue and re-enabling input run. The player writes shared targets into
 * FriendsManager and friends read them, so the player's call must come first. Flip input inverts
 * the player's y scale, and some trigger contacts end the game.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class Character : MonoBehaviour
{

    public CharacterAnimation char_Animation;
    public float characterSpeed;
    public float characteranimationSpeed;

    /// <summary>
    /// Update moves a leg only when its flag and characterState agree, so setting just one of them
    /// does nothing.
    /// </summary>
    public bool canMovetoStartPoint = false;
    public bool canMovetoNextBuilding = false;
    public bool canMovetoNextStartPoint = false;
    /// <summary>
    /// Read only for friends. While true, Update pulls the friend to a spot 0.12 units per index
    /// behind the player.
    /// </summary>
    [HideInInspector] public bool canMoveForClosePosition;

    private Vector3 targetForStartPoint;
    private Vector3 targetForNextBuilding;
    private Vector3 targetForNextStartPoint;

    private SpriteRenderer characterSprite;
    /// <summary>
    /// Set when the player starts crossing. It is cleared once x passes dummyTarget.x and again
    /// when the third leg starts, so flips can happen only during the crossing.
    /// </summary>
    public bool canFlip;
    /// <summary>
    /// Set by a flip and cleared on mouse-up, so holding the button gives only one flip.
    /// </summary>
    private bool isOnCoolDown;
    public CharacterFlipState characterFlipState;
    public CharacterState characterState;
    public Transform[] friendsClosePosition;
    public GameObject scoreMultiplierIndication;

    public delegate void CharacterReached();
    public delegate void CharacterRescued();
    public delegate void CharcterStartWalking();
    public static event CharacterReached characterReached;
    public static event CharcterStartWalking characterStartwalking;
    public static event CharacterRescued characterRescued;

    public bool isPlayer;
    /// <summary>
    /// Starts with an empty delegate, so raising it with no subscribers is safe. The player passes
    /// 0, and each friend passes its own index.
    /// </summary>
    public static event Action<int> FriendFollow = delegate { };
    public bool isResetPg;
    private bool CanFollow;
    private Vector3 targetPoint;
    /// <summary>
    /// The x of the current building's TargetPoint at landing height. Passing it disables flipping
    /// even when the walk target is somewhere else.
    /// </summary>
    private Vector3 dummyTarget;
    private bool charcterRescued;
    public bool canGenrateNewBuilding = true;

    void Start()
    {

        characterSprite = GetComponent<SpriteRenderer>();

    }

    private void OnEnable()
    {
        InputManager.mouseDownForFlip += HandleInputForFlip;
        InputManager.mouseUpForFlip += ToggleCoolDown;
    }
    private void OnDisable()
    {
        InputManager.mouseDownForFlip -= HandleInputForFlip;
        InputManager.mouseUpForFlip -= ToggleCoolDown;

    }

    // Update is called once per frame
    void Update()
    {

        // MoveTowards steps by speed times frame time and returns the target exactly once it is
        // within one step. That is why the equality checks below can end each leg.
        if (canMovetoStartPoint && characterState == CharacterState.WalkingtostartPoint)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetForStartPoint, Time.deltaTime * characterSpeed);

            if (transform.position == targetForStartPoint)
            {

                canMovetoStartPoint = false;
                characterState = CharacterState.Idle;
                char_Animation.StartIdleAnimation();
                MyDebug.LogGreen("On Target 1");
                // Resets rotation to zero before the next leg aims again.
                transform.eulerAngles = Vector3.zero;
                MoveToNextBuilding();
            }
        }
        if (canMovetoNextBuilding && characterState == CharacterState.WalkingtoNextBuilding)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetForNextBuilding, Time.deltaTime * characterSpeed);

            // Once x passes dummyTarget.x, flip input is refused for the rest of this leg.
            if (transform.position.x > dummyTarget.x) { canFlip = false; }

            if (transform.position == targetForNextBuilding)
            {

                canMovetoNextBuilding = false;
                characterState = CharacterState.Idle;
                char_Animation.StartIdleAnimation();
                MyDebug.LogGreen("On Target 2");
                transform.eulerAngles = Vector3.zero;

                MoveToNextStartPoint();
            }
        }
        if (canMovetoNextStartPoint && characterState == CharacterState.WalkingtoNextStartPoint)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetForNextStartPoint, Time.deltaTime * characterSpeed);
            if (transform.position == targetForNextStartPoint)
            {
                canMovetoNextStartPoint = false;
                characterState = CharacterState.Idle;
                char_Animation.StartIdleAnimation();
                MyDebug.LogGreen("On Target 3");
                // If the game ended during the walk, this only calls OnGameOver and skips scoring
                // in CharacterReachedOnFinalTarget.
                if (GameManager.IsGameOver)
                {
                    GameManager.me.OnGameOver();
                    return;
                }
                CharacterReachedOnFinalTarget();
            }
        }

        if (!isPlayer && canMoveForClosePosition)
        {
            // friendIndex starts at zero, so adding 1 puts friend 0 at 0.12 units behind the
            // player, friend 1 at 0.24, and so on.
            int friendIndex = gameObject.GetComponent<FriendCharacter>().friendIndex + 1;
            Character player = GameManager.me.character.GetComponent<Character>();
            Vector3 playerRightWeaponPosition = player.transform.position;
            Vector3 targetPoint = new Vector3(playerRightWeaponPosition.x - (friendIndex * 0.12f), playerRightWeaponPosition.y, playerRightWeaponPosition.z);
            transform.position = Vector3.MoveTowards(transform.position, targetPoint, Time.deltaTime * characterSpeed);
            if (transform.position == targetPoint)
            {
                canMoveForClosePosition = false;
                // On arrival the x scale is negated, which mirrors the friend horizontally. Each
                // arrival mirrors it again.
                transform.localScale = new Vector3(-1*transform.localScale.x, transform.localScale.y, transform.localScale.z);
				MyDebug.LogGreen("On Close Position");
            }

        }


    }

    /// <summary>
    /// Shows "+ n", moves it 2 units up over 2 seconds, and shrinks it to zero over 2.2 seconds.
    /// Because the shrink runs longer, ResetText restores the text, position and scale after the
    /// rise has ended, so the indicator can be used again.
    /// </summary>
    void scoreIndicationEffect(int multiplier)
    {
        scoreMultiplierIndication.GetComponent<TextMesh>().text = "+ " + multiplier;

        scoreMultiplierIndication.transform.DOMoveY(transform.position.y + 2, 2);

        scoreMultiplierIndication.transform.DOScale(Vector3.zero, 2.2f).SetEase(Ease.InElastic).OnComplete(() =>
        {
            ResetText();
        });


    }
    void ResetText()
    {
        scoreMultiplierIndication.GetComponent<TextMesh>().text = string.Empty;
        scoreMultiplierIndication.transform.localPosition = new Vector3(0, 1.6f, 0);
        scoreMultiplierIndication.transform.localScale = Vector3.one;
    }

    #region BuildingStateHandling
    /// <summary>
    /// Runs when a character finishes the third leg. For the player it raises characterReached,
    /// adds the number of rescued friends plus one to the score (two friends give +3), and fills
    /// the progress bar. A pending rescue is handled by the first character to get here. Input is
    /// then turned back on by the player if there are no friends, otherwise by the friend whose
    /// friendIndex equals TotalRescuedCharacter.
    /// </summary>
    void CharacterReachedOnFinalTarget()
    {
        if (isPlayer)
        {
            characterReached.Invoke();
            canGenrateNewBuilding = true;
            // A rescue is flagged when pillarNo is a multiple of the unlock interval, Score is
            // non-zero and fewer than 10 friends have been rescued. Score is read before this
            // arrival's points are added.
            if (GameManager.me.pillarNo % GameManager.me.CharacterUnlockAfterNoofBuilding == 0 && DataManager.me.Score != 0 && DataManager.me.TotalRescuedFriends < 10)
            {
                GameManager.me.OnRescue = true;
            }


            DataManager.me.Score = DataManager.me.Score + (FriendsManager.me.TotalRescuedCharacter + 1);
            scoreIndicationEffect(FriendsManager.me.TotalRescuedCharacter + 1);
            if (DataManager.me.TotalRescuedFriends < 10)
            {
                // Fill is pillarNo divided by the interval, so 3 out of 5 gives 0.6. The float
                // cast prevents integer division from giving 0.
                float filAmount = (float)GameManager.me.pillarNo / GameManager.me.CharacterUnlockAfterNoofBuilding;
                MyDebug.LogGreen(filAmount);
                StartCoroutine(GameManager.me.LerpProgressImage(filAmount));
            }
        }

        // OnRescue lives on GameManager and is cleared here, so only the first character to reach
        // this point while it is set runs the rescue.
        if (GameManager.me.OnRescue)
        {
            characterRescued.Invoke();
            SoundManager.instance.PlayPlayerRescueSound();
            MyDebug.LogPurple("New Friend Rescued" + DataManager.me.TotalRescuedFriends);
            // Indexes RescuedCharcter by TotalRescuedFriends before NewFriendRescued runs, so the
            // list must already have an entry at that index.
            MyDebug.LogYellow("Name of Friend:" + FriendsManager.me.RescuedCharcter[DataManager.me.TotalRescuedFriends].GetComponent<FriendCharacter>().CharacterName);
            StartCoroutine(UIManager.GetView<GamePlayView>().ShowPlayerRescueMessage());
            FriendsManager.me.NewFriendRescued();
            GameManager.me.OnRescue = false;
            charcterRescued = true;
            isResetPg = true;
            GameManager.me.ToggleInputOn();
        }
        else if (isPlayer)
        {
            SoundManager.instance.PlayCollectStarSound();
        }
        // Turns the perfect-landing check back on. CheckLanding clears it once per landing.
        GameManager.LookForIsLastBridgePerfect = true;
		if(!isPlayer){
			MyDebug.LogBlue("Friend Reached:" + isPlayer + ">" + FriendsManager.me.TotalRescuedCharacter + ">" + GetComponent<FriendCharacter>().friendIndex);
		}

        // Input returns only through one character: the player when no friends are rescued,
        // otherwise the friend whose friendIndex equals TotalRescuedCharacter.
        if (isPlayer && FriendsManager.me.TotalRescuedCharacter == 0)
        {
            GameManager.me.ToggleInputOn();
        }
        else if (!isPlayer && FriendsManager.me.TotalRescuedCharacter == GetComponent<FriendCharacter>().friendIndex)
        {
            GameManager.me.ToggleInputOn();
        }
    }

    /// <summary>
    /// Empties the bar, restarts the building count, and shows the friendsIcon entry at
    /// TotalRescuedFriends, so that array needs an entry there.
    /// </summary>
    public void ResetProgressBar()
    {
        UIManager.GetView<GamePlayView>().ProgressImage.fillAmount = 0;
        GameManager.me.pillarNo = 0;
        UIManager.GetView<GamePlayView>().pgbarFriendIcon.sprite = UIManager.GetView<GamePlayView>().friendsIcon[DataManager.me.TotalRescuedFriends];

    }
    #endregion

    #region MovetoBuildingMethods
    /// <summary>
    /// Starts the first leg toward the previous building's BridgePoint. Both offsets are zero, so
    /// the target is the point itself. The player stores it in FriendsManager and friends copy it,
    /// so friends must start after the player.
    /// </summary>
    public void MoveToStartPoint()
    {
        float offsetX = 0;
        float offsetY = 0;
        Building pb = GameManager.me.PreviousBuilding.GetComponent<Building>();
        Bridge br = GameManager.me.Bridge.GetComponent<Bridge>();
        Vector3 targetPoint = new Vector3(pb.BridgePoint.transform.position.x - offsetX, pb.BridgePoint.transform.position.y + offsetY, pb.BridgePoint.transform.position.z);
        if (isPlayer)
        {
            FriendsManager.me.targetStartPointForFriends = targetPoint;
        }
        if (!isPlayer)
        {
            targetPoint = FriendsManager.me.targetStartPointForFriends;

        }
        GameManager.LookAt2D(this.transform, targetPoint);
        targetForStartPoint = targetPoint;
        canMovetoStartPoint = true;
        characterState = CharacterState.WalkingtostartPoint;
        char_Animation.StartAnimation(characteranimationSpeed);
    }
    /// <summary>
    /// Starts the crossing leg. The player raises characterStartwalking, enables flipping, and sets
    /// the target to the bridge's LandingPoint. If the game is not over and the next building is of
    /// normal height, the target becomes that building's TargetPoint x at landing height. The
    /// player publishes the target and the animation state in FriendsManager, and friends copy
    /// them.
    /// </summary>
    public void MoveToNextBuilding()
    {
        if (isPlayer && FriendsManager.me.RescuedCharcter.Count > 0 && FriendsManager.me.TotalRescuedCharacter > 0)
        {
            // The player sends index 0. A friend whose index is within the rescued list sends its
            // own index.
            FriendFollow(0);
        }
        if (!isPlayer)
        {
			MyDebug.LogBlue("Total Rescue:" + FriendsManager.me.RescuedCharcter.Count + "My INdex" + GetComponent<FriendCharacter>().friendIndex + ">>" + FriendsManager.me.TotalRescuedCharacter);
        }
        if (!isPlayer && FriendsManager.me.RescuedCharcter.Count > GetComponent<FriendCharacter>().friendIndex && FriendsManager.me.TotalRescuedCharacter <= FriendsManager.me.RescuedCharcter.Count)
        {
            FriendFollow(GetComponent<FriendCharacter>().friendIndex);
        }
        if (isPlayer)
        {
            characterStartwalking.Invoke();
			canGenrateNewBuilding = false;
			canFlip = true;
        }
        float offsetX = 0;
        float offsetY = 0;
        Building nb = GameManager.me.CurrentBuilding.GetComponent<Building>();
        Bridge br = GameManager.me.Bridge.GetComponent<Bridge>();
        targetPoint = new Vector3(br.LandingPoint.transform.position.x - offsetX, br.LandingPoint.transform.position.y + offsetY, br.LandingPoint.transform.position.z);
        if (isPlayer)
        {
            FriendsManager.me.targetPointforFriendstoNextbuilding = targetPoint;
        }
        if (!isPlayer)
        {
            targetPoint = FriendsManager.me.targetPointforFriendstoNextbuilding;
        }
        if (isPlayer)
        {
            ChangeAnimationState();
        }
        if (!isPlayer)
        {

            ChangeAnimationStateForFriends(FriendsManager.me.animationState);
        }


        // When the game is already over, the walk stays aimed at LandingPoint.
        if (!GameManager.IsGameOver)
        {

            if (GameManager.me.nextBuildingHieght == NextBuildingHieght.normal)
            {
				MyDebug.LogBlue ("IS Equal");
                targetPoint = new Vector3(nb.GetComponent<Building>().TargetPoint.transform.position.x, br.LandingPoint.transform.position.y + offsetY, br.LandingPoint.transform.position.z);

                if (isPlayer)
                {
                    FriendsManager.me.targetPointforFriendstoNextbuilding = targetPoint;
                }
                if (!isPlayer)
                {
                    targetPoint = FriendsManager.me.targetPointforFriendstoNextbuilding;
                }
            }
        }
        dummyTarget = new Vector3(nb.GetComponent<Building>().TargetPoint.transform.position.x, br.LandingPoint.transform.position.y + offsetY, br.LandingPoint.transform.position.z);
		MyDebug.LogRed ("Dummy Target is:"+dummyTarget);
        GameManager.LookAt2D(this.transform, targetPoint);
        targetForNextBuilding = targetPoint;
        canMovetoNextBuilding = true;
        characterState = CharacterState.WalkingtoNextBuilding;
    }

    /// <summary>
    /// Picks climbing, sliding or walking from nextBuildingHieght and stores the choice as 1, 2 or
    /// 0 in FriendsManager.animationState, so friends play the same one. Climbing also sets speed
    /// to 1.5.
    /// </summary>
    void ChangeAnimationState()
    {

        if (GameManager.me.nextBuildingHieght == NextBuildingHieght.tall)
        {

            char_Animation.StartClimbingAnimation();
            characterSpeed = 1.5f;
            FriendsManager.me.animationState = 1;//Climbing Anim;
        }
        if (GameManager.me.nextBuildingHieght == NextBuildingHieght.small)
        {
            char_Animation.StartSlidingAnimation();
            FriendsManager.me.animationState = 2;//Sliding Anim;
        }
        if (GameManager.me.nextBuildingHieght == NextBuildingHieght.normal)
        {
            char_Animation.StartAnimation(characteranimationSpeed);
            FriendsManager.me.animationState = 0;//normalWALK Anim;
        }



    }

    /// <summary>
    /// Friends use the same mapping. Any value other than 0, 1 or 2 leaves the animation and speed
    /// unchanged.
    /// </summary>
    void ChangeAnimationStateForFriends(int stateNo)
    {

        if (stateNo == 1)
        {
            char_Animation.StartClimbingAnimation();
            characterSpeed = 1.5f;
        }
        if (stateNo == 2)
        {
            char_Animation.StartSlidingAnimation();
        }
        if (stateNo == 0)
        {
            char_Animation.StartAnimation(characteranimationSpeed);
        }



    }


    /// <summary>
    /// Sets a fixed speed of 3.5, which replaces the 1.5 climbing speed and any value set in the
    /// Inspector.
    /// </summary>
    void BackToNormalWalkAniamtion()
    {
        characterSpeed = 3.5f;
        char_Animation.StartAnimation(characteranimationSpeed);

    }


    /// <summary>
    /// Starts the third leg, or ends the game instead. The game ends if it is over and the next
    /// building is not tall, or if the player's y scale is negative. Otherwise the player aims 0.26
    /// units left of the current building's BridgePoint. On a tall building when the game is over,
    /// the player aims at the first child of ChildBridge.
    /// </summary>
    void MoveToNextStartPoint()
    {

        BackToNormalWalkAniamtion();
        if (GameManager.IsGameOver)
        {
            if (GameManager.me.nextBuildingHieght != NextBuildingHieght.tall)
            {
                canFlip = false;
                GameManager.me.OnGameOver();
                return;
            }
        }
        // Checks the player's object even when this is a friend, so a flipped player ends the game
        // from any character's arrival.
        if (Mathf.Sign(GameManager.me.character.transform.localScale.y) == -1)
        {
            canFlip = false;
            GameManager.me.OnGameOver();
            return;

        }
        MyDebug.LogGreen("IS Moving to next Start Point");
        canFlip = false;
        float offsetX = 0.26f;
        float offsetY = 0;
        Building nb = GameManager.me.CurrentBuilding.GetComponent<Building>();
        if (isPlayer)
        {
            targetPoint = new Vector3(nb.BridgePoint.transform.position.x - offsetX, nb.BridgePoint.transform.position.y + offsetY, nb.BridgePoint.transform.position.z);
        }
        Bridge br = GameManager.me.Bridge.GetComponent<Bridge>();
        if (isPlayer && GameManager.me.isNextBuildingTall && GameManager.me.nextBuildingHieght == NextBuildingHieght.tall && GameManager.IsGameOver)
        {
            targetPoint = new Vector3(br.ChildBridge.transform.GetChild(0).transform.position.x - offsetX, br.ChildBridge.transform.GetChild(0).transform.position.y + offsetY, br.ChildBridge.transform.GetChild(0).transform.position.z);

        }
        // Friends read the player's targetForNextStartPoint, so the player must start this leg
        // first. For example, friend index 1 with the player target at x 10 aims at x 9.76.
        if (!isPlayer)
        {
			MyDebug.LogBlue("Is not Chaarcter:"+targetPoint);
            int friendIndex = gameObject.GetComponent<FriendCharacter>().friendIndex + 1;
			MyDebug.LogBlue ("Charcter Index:" + friendIndex);
            Character player = GameManager.me.character.GetComponent<Character>();
            Vector3 playerMoveToNextStartPoint = player.targetForNextStartPoint;
			MyDebug.LogTeal ("Main Target:" + playerMoveToNextStartPoint);
            targetPoint = new Vector3(playerMoveToNextStartPoint.x - (friendIndex * 0.12f), playerMoveToNextStartPoint.y, playerMoveToNextStartPoint.z);
			MyDebug.LogGreen ("Final Target point:" + targetPoint);
        }

        targetForNextStartPoint = targetPoint;
		MyDebug.LogYellow ("Traget for next start point:" + targetForNextStartPoint);
        canMovetoNextStartPoint = true;
        characterState = CharacterState.WalkingtoNextStartPoint;
        char_Animation.StartAnimation(characteranimationSpeed);

    }
    #endregion
    #region CharacterFlipBehaviour
    /// <summary>
    /// Only the player reacts, and only while canFlip is true and no cooldown is set. It flips the
    /// player object's y scale, sets the cooldown until mouse-up, and toggles characterFlipState to
    /// match.
    /// </summary>
    void HandleInputForFlip()
    {
        if (!canFlip) return;
        if (isOnCoolDown) return;
        if (!isPlayer) return;

        float scaleValue = GameManager.me.character.transform.localScale.y * -1;
        SoundManager.instance.PlayFlip();

        GameManager.me.character.transform.localScale = new Vector3(GameManager.me.character.transform.localScale.x, scaleValue, GameManager.me.character.transform.localScale.z);
        isOnCoolDown = true;
        ChangeFlipState();
    }
    void ChangeFlipState()
    {
        if (characterFlipState == CharacterFlipState.Flipped)
        {
            characterFlipState = CharacterFlipState.NotFlipped;
        }
        else
        {
            characterFlipState = CharacterFlipState.Flipped;
        }

    }
    #endregion
    #region HELEMETS
    /// <summary>
    /// Only the player's helmet changes. Calls on friends do nothing.
    /// </summary>
    public void SetHelmeteInGamePlay(int selcetedHelmet)
    {
		MyDebug.LogGreen (isPlayer);
        if (isPlayer)
        {
            MyDebug.LogGreen("setHelmetingaemplay:"+selcetedHelmet);
            char_Animation.ChangeHelmet(selcetedHelmet);
        }
    }
    #endregion

    /// <summary>
    /// Bound to mouse-up, so the next press can flip again.
    /// </summary>
    void ToggleCoolDown()
    {
        isOnCoolDown = false;
    }

    #region CharacterGameOver
    /// <summary>
    /// Touching a Building collider while flipped, or any CameraXBound collider, stops every leg,
    /// switches to idle and ends the game. A CameraYBound collider only starts the game-over screen
    /// transition.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Building" && characterFlipState == CharacterFlipState.Flipped)
        {
            MyDebug.LogBlue("Triggered" + other.gameObject.tag);
            canMovetoNextStartPoint = false;
            canMovetoNextBuilding = false;
            canMovetoStartPoint = false;
            char_Animation.StartIdleAnimation();
            GameManager.me.OnGameOver();
        }
        if (other.gameObject.tag == "CameraXBound")
        {
            MyDebug.LogBlue("Invisible from width");
            canMovetoNextStartPoint = false;
            canMovetoNextBuilding = false;
            canMovetoStartPoint = false;
            char_Animation.StartIdleAnimation();
            GameManager.me.OnGameOver();
        }
        if (other.gameObject.tag == "CameraYBound")
        {
            StartCoroutine(GameManager.me.GameOverScreenTransition());
        }
    }
    #endregion



    #region ReachClose
    /// <summary>
    /// Moves by Target times frame time in local space, so Target works as a velocity per second.
    /// The method must be called every frame to keep moving.
    /// </summary>
    public void ReachToClosePosition(Vector3 Target)
    {
       
         transform.Translate(Target* Time.deltaTime);

    }
    #endregion
}
