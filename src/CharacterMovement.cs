using UnityEngine;

/// <summary>
/// Runs the player forward while the touch is held during a run, measures the distance and counts
/// the obstacles cleared since the player last started running.
/// </summary>
public class CharacterMovement : MonoBehaviour
{
	public class EVENT
	{
		public const string CHARACTER_STARTED = "Character Started";
		public const string CHARACTER_STOPPED = "Character Stopped";
		public const string GAME_ACTIVATED = "Game Activated";
		public const string GAME_DEACTIVATED = "Game Deactivated";
		public const string DISTANCE_CHANGED = "Player Distance Changed";
		public const string OBSTACLE_CLEAR_INCREMENT = "Obstacle Clear Increment";
		public const string OBSTACLE_CLEARED = "Obstacle Cleared";
	}

	private static CharacterMovement instance;
	public static CharacterMovement characterInstance
	{
		get { return instance; }
	}

	private static float distanceTravelled;
	public static float DistanceTravelled
	{
		get { return distanceTravelled; }
	}

	public float movementSpeed = 4f;

	private bool running;
	private bool moving;
	private int clearStreak;
	private int wholeMetres;
	private Vector3 startPosition;

	public bool Running
	{
		get { return running; }
	}

	public bool Moving
	{
		get { return moving; }
	}

	/// <summary>
	/// The crown brings the loot to the player, so loot is collected while standing.
	/// </summary>
	public bool Magnet
	{
		get { return HatManager.Instance.CurrentHat.ID.Contains("crown"); }
	}

	void Awake()
	{
		instance = this;
		startPosition = transform.position;

		EventManager.AddListener("In Game Touch Down", HandleTouchDown);
		EventManager.AddListener("In Game Touch Up", HandleTouchUp);
		EventManager.AddListener("Game Started", HandleBackToStart);
		EventManager.AddListener("Player Killed", HandleStopped);
		EventManager.AddListener("Game Ended", HandleBackToStart);
		EventManager.AddListener("Game Aborted", HandleBackToStart);
	}

	void Update()
	{
		moving = running && Time.deltaTime > 0f;
		if(!moving)
			return;

		transform.SetPosX(transform.position.x + movementSpeed * Time.deltaTime);
		distanceTravelled = transform.position.x - startPosition.x;

		if((int)distanceTravelled != wholeMetres)
		{
			wholeMetres = (int)distanceTravelled;
			EventManager.DispatchEvent(EVENT.DISTANCE_CHANGED, new GameEventInfo(wholeMetres.ToString()));
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.name.Contains("ObstacleCleared"))
		{
			other.enabled = false;
			clearStreak++;
			EventManager.DispatchEvent(EVENT.OBSTACLE_CLEAR_INCREMENT, new GameEventInfo(other.gameObject));
			EventManager.DispatchEvent(EVENT.OBSTACLE_CLEARED, new GameEventInfo(clearStreak.ToString()));
		}
	}

	void HandleTouchDown()
	{
		running = true;
		clearStreak = 0;
		EventManager.DispatchEvent(EVENT.CHARACTER_STARTED);
		EventManager.DispatchEvent(EVENT.GAME_ACTIVATED);
	}

	void HandleTouchUp()
	{
		running = false;
		EventManager.DispatchEvent(EVENT.CHARACTER_STOPPED);
		EventManager.DispatchEvent(EVENT.GAME_DEACTIVATED);
	}

	/// <summary>
	/// A run starts, ends or is quit with the player back at the start; a continue goes on from
	/// where he fell.
	/// </summary>
	void HandleBackToStart()
	{
		transform.position = startPosition;
		distanceTravelled = 0f;
		wholeMetres = 0;
		running = false;
		moving = false;
	}

	void HandleStopped()
	{
		running = false;
		moving = false;
	}
}
