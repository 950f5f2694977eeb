/*
 * Drives a loot item leftward. Start gives it a leftward impulse and a random spin, Update adds a
 * steady leftward push while the game is active, and pause events freeze and restore its motion.
 * While active, the item is destroyed once it lies more than 5 units left of the player.
 */
using UnityEngine;

public class LootMovement : MonoBehaviour
{
	Transform player;
	Vector3 _continuousMovement;
	Vector3 _velocityHolder;
	Vector3 _angularVelocityHolder;
	bool _gameActive;
	
	void Start()
	{
		EventManager.AddListener("Game Activated", HandleGameActivated);
		EventManager.AddListener("Game Deactivated", HandleGameDeactivated);
		EventManager.AddListener("Game Paused", HandleGamePause);


		// Levels 0 to 20 map to 0 to 1, so the leftward impulse grows from 2 to 3; level 10 gives
		// 2.5.
		float value = (ScoreManager.Instance.Level / 20f);
		value = Mathf.Clamp(value, 0f, 1f);
		GetComponent<Rigidbody>().AddForce(new Vector3(-2f - value, Random.Range(-0.75f, 0.75f), 0), ForceMode.Impulse);
		GetComponent<Rigidbody>().AddTorque(Random.Range(0f,180f), Random.Range(0f,180f), Random.Range(0f,180f), ForceMode.Impulse);
		
		player = CharacterMovement.characterInstance.transform;	
		_continuousMovement = Vector3.zero;
	}
	
	void OnDisable()
	{
		EventManager.RemoveListener("Game Activated", HandleGameActivated);
		EventManager.RemoveListener("Game Deactivated", HandleGameDeactivated);
		EventManager.RemoveListener("Game Paused", HandleGamePause);

	}
	
	void Update()
	{
		if (_gameActive)
		{
			_continuousMovement.x = -Time.deltaTime*3;
			GetComponent<Rigidbody>().AddForce(_continuousMovement,ForceMode.Acceleration);
			if (player.position.x - transform.position.x > 5)
			{
				Destroy(gameObject);
			}
		}
	}
	
	void HandleGameActivated()
	{
		GetComponent<Rigidbody>().velocity = _velocityHolder;
		GetComponent<Rigidbody>().angularVelocity = _angularVelocityHolder;
		GetComponent<Rigidbody>().useGravity = true;
		_gameActive = true;
	}
	
	void HandleGameDeactivated()
	{
		_gameActive = false;
		GetComponent<Rigidbody>().useGravity = false;
		// Velocities are saved before zeroing so that HandleGameActivated can set the item moving
		// again as it was.
		_velocityHolder = GetComponent<Rigidbody>().velocity;
		_angularVelocityHolder = GetComponent<Rigidbody>().angularVelocity;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}


	void HandleGamePause(GameEventInfo _eventInfo)
	{
		// The message must read true or false; bool.Parse throws on any other text.
		bool pause = bool.Parse(_eventInfo.message);
		if (pause)
		{
			HandleGameDeactivated();
			return;
		}
		HandleGameActivated();
	}

	

	
}
