/*
 * Moves and animates the player's walking figure on the town map. Each active LateUpdate copies
 * the target's x and z onto this object, charges turn time while the NavMeshAgent moves, and
 * writes Animator "Direction" codes for walking, idle, player-switch and hidden states. Awake
 * creates the three event delegates, OnEnable and OnDisable subscribe and unsubscribe them, and
 * Start fetches the Animator, restores any saved position and hands the Animator to
 * Game.playerAnimator. The fields active, activationTime, changeTime, currentPlayerId and
 * lastDirectionState carry state between the event handlers and the per-frame methods.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public class PlayerMoveScript : MonoBehaviour
{
    public Transform target;
    private Animator animator;
    /// <summary>
    /// Last Direction code sent by setDirection or setWalkAnimation, used to skip repeated writes;
    /// a last digit of 3 marks the idle code.
    /// </summary>
    private int lastDirectionState;
    public NavMeshAgent myAgent;
    private String rotation = String.Empty;
    /// <summary>
    /// True only after a null sprite payload, meaning the figure walks; it gates LateUpdate,
    /// WeekendStarted and SetToHomePosition.
    /// </summary>
    private bool active = false;
    private UnityAction<object> weekendListener;
    private UnityAction<object> playerSpriteChangeListener;
    private UnityAction<object> initPlayerListener;
    private int currentPlayerId;
    private long changeTime;
    private long activationTime = 0;

	// Use this for initialization

    void Awake()
    {
        weekendListener = new UnityAction<object>(WeekendStarted);
        playerSpriteChangeListener = new UnityAction<object>(PlayerSpriteChanged);
        initPlayerListener = new UnityAction<object>(SetToHomePosition);
    }
    void OnEnable()
    {
        EventManager.StartListening("weekend", weekendListener);
        EventManager.StartListening("playerSpriteChanged", playerSpriteChangeListener);
        EventManager.StartListening("initPlayerState", initPlayerListener);
    }

    void CheckInitialPosition()
    {
        float x = Game.PositionX;
        float y = Game.PositionY;
        float z = Game.PositionZ;
        string playerSprite = Game.CurrentTurn != null && Game.CurrentTurn.Player.CurrentCar != null ? Game.CurrentTurn.Player.CurrentCar.name : null;
        PlayerSpriteChanged(playerSprite);
        // A saved position of exactly (0, 0, 0) counts as none, so nothing is moved and the saved
        // time is left alone.
        if (x != 0 || y != 0 || z != 0)
        {
            myAgent.enabled = false;
            Vector3 position = new Vector3(x, y, z);
            transform.position = position;
            myAgent.nextPosition = position;
            target.localPosition = position;
            myAgent.enabled = true;
            Game.PositionX = 0;
            Game.PositionY = 0;
            Game.PositionZ = 0;
            Game.CurrentTurn.Time = Game.CurrentTime;
            Game.CurrentTime = 0;
            
        }
    }
    void OnDisable()
    {
        EventManager.StopListening("weekend", weekendListener);
        EventManager.StopListening("playerSpriteChanged", playerSpriteChangeListener);
        EventManager.StopListening("initPlayerState", initPlayerListener);
    }

    void WeekendStarted(object ob)
    {
        if (active && !destinationReached())
        {
            myAgent.SetDestination(Game.GetHomeDestination());
        }
    }

    void PlayerSpriteChanged(object ob)
    {
        // A null payload means no car, so the walking figure is used; any car name deactivates it.
        active = ob == null;
        if (active)
        {
            // Toggling the object off and on runs OnDisable and OnEnable, so the listeners are
            // removed and added again; currentPlayerId goes back to 0 so setDirection compares
            // against id 0 again.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            currentPlayerId = 0;
        }
        // Active figures get Direction 10000 and inactive ones 9999; resetting activationTime
        // makes LateUpdate hold off for 1000 ms.
        int directionType = active ? 10000 : 9999;
        activationTime = ArtificialInteligence2.GetCurrentTimeInMillis();
        animator.SetInteger("Direction", directionType);
        if (active)
        {
            // On the computer's turn both values are raised by a factor of 1.2, giving speed 7.2
            // instead of 6 and angular speed 360 instead of 300.
            myAgent.speed = 6f * (Game.IsComputerOnTurn() ? 1.2f: 1f);
            myAgent.angularSpeed = 300f * (Game.IsComputerOnTurn() ? 1.2f : 1f);
        }
    }

    /// <summary>
    /// Returns true while the layer-0 clip name ends in "Hidden", after re-sending 10000 and
    /// restarting the 1000 ms hold; indexing [0] needs at least one clip playing on layer 0.
    /// </summary>
    bool CheckVisibility()
    {
        if (animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.EndsWith("Hidden"))
        {
            animator.SetInteger("Direction", 10000);
            activationTime = ArtificialInteligence2.GetCurrentTimeInMillis();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Handler for "initPlayerState": a walking figure is teleported home and the turn time reset
    /// to 100, while the last selected building gets BuildingState 2 in either case.
    /// </summary>
    void SetToHomePosition(object ob)
    {       
        if (active)
        {
            var point = Game.GetHomeDestination();
            myAgent.enabled = false;
            target.localPosition = point;
            transform.position = point;
            myAgent.transform.position = point;
            myAgent.enabled = true;
            Game.CurrentTurn.Time = 100;

        }
        if (BuildingSelected.LastBuildingSelected != null)
        {
            BuildingSelected.LastBuildingSelected.GetComponent<Animator>().SetInteger("BuildingState", 2);
        }
    }

    void Start()
    {
        currentPlayerId = 0;
        animator = GetComponent<Animator>();
        CheckInitialPosition();
        Game.playerAnimator = animator;

    }

	void LateUpdate()
	{
        if (active && (ArtificialInteligence2.GetCurrentTimeInMillis() - activationTime) > 1000 && Game.CurrentTurn != null)
        {
                    
            if (CheckVisibility())
            {
                return; // animation is still running, waiting for it to end
            }
            // Time is charged per frame, 0.12 for each frame with speed above about 0.45 (squared
            // 0.2), so a full 100 units last about 834 moving frames, however long those frames
            // take.
            if (myAgent.velocity.sqrMagnitude > 0.2f)
            {
                Game.CurrentTurn.spendTime(0.12);
            }
            transform.localPosition = new Vector3(target.localPosition.x, transform.localPosition.y,
                target.localPosition.z);
                         
            setDirection();
                     
        }
	}

    private bool destinationReached()
    {
        if (!myAgent.pathPending && myAgent.remainingDistance <= myAgent.stoppingDistance)
        {
            if (!myAgent.hasPath || myAgent.velocity.sqrMagnitude == 0f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Picks code 1 or 2 plus ten times currentPlayerId from velocity x and z; for id 1, (x 1, z 3)
    /// gives 11, (x 3, z 1) gives 12, (x -1, z -2) gives 12 and (x 1, z -2) gives 11. Zero
    /// velocity, or negative x with zero z, matches no branch and leaves the state as is.
    /// </summary>
    private void setWalkAnimation()
    {
        if (myAgent.velocity.z > myAgent.velocity.x && myAgent.velocity.z > 0)
        {
            if (lastDirectionState != (1 + currentPlayerId * 10))
            {
                animator.SetInteger("Direction", (1 + currentPlayerId * 10));
                lastDirectionState = (1 + currentPlayerId * 10);
            }
        }
        else if (myAgent.velocity.x >= myAgent.velocity.z && myAgent.velocity.z >= 0
            && myAgent.velocity.x + myAgent.velocity.z > 0)
        {
            if (lastDirectionState != (2 + currentPlayerId * 10))
            {
                animator.SetInteger("Direction", (2 + currentPlayerId * 10));
                lastDirectionState = (2 + currentPlayerId * 10);
            }
        }
        else if (myAgent.velocity.x < 0 && myAgent.velocity.z < 0)
        {
            if (lastDirectionState != (2 + currentPlayerId * 10))
            {
                animator.SetInteger("Direction", (2 + currentPlayerId * 10));
                lastDirectionState = (2 + currentPlayerId * 10);
            }
        }
        else if (myAgent.velocity.z < 0)
        {			
			if (lastDirectionState != (1 + currentPlayerId * 10))
            {
				animator.SetInteger("Direction", (1 + currentPlayerId * 10));
                lastDirectionState = (1 + currentPlayerId * 10);
            }
        }
    }  
	
	
	///set direction relative to Map camera - according players camera position table
	private void setDirection()
	{		
        // On a player switch it sends 6 plus the new id and starts a 1000 ms hold; switching to id
        // 2 at 10000 ms sends 8, and from a frame after 11000 ms it sends 23 if arrived or a walk
        // code otherwise.
        if (Game.currentPlayerPositionInList != currentPlayerId)
        {
            currentPlayerId = Game.currentPlayerPositionInList;
            animator.SetInteger("Direction", 6 + currentPlayerId);
            lastDirectionState = 6 + currentPlayerId;
            changeTime = ArtificialInteligence2.GetCurrentTimeInMillis();
        }
        else
        {
            var delta = ArtificialInteligence2.GetCurrentTimeInMillis() - changeTime;
            if (changeTime == 0 || delta > 1000)
            {
                // When already idle, control falls to setWalkAnimation, so any movement turns the
                // idle code back into a walk code.
                if (destinationReached() && (lastDirectionState % 10) != 3)
                {
                    animator.SetInteger("Direction", (3 + currentPlayerId * 10));
                    lastDirectionState = (3 + currentPlayerId * 10);
                }
                else
                {
                    setWalkAnimation();
                    
                }
                changeTime = 0;
            }
        }
	}
}
