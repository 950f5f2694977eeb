/*
 * Keeps this trigger 20 units ahead of the character and spawns obstacles from ObstaclePool at its
 * position whenever it passes one of two x thresholds, one for the upper track and one for the
 * lower. Each spawn sets the next threshold relative to the current position, so spacing is
 * measured in distance, not time. Nothing is placed while the spawner overlaps an object whose
 * name contains "LADDER", though the thresholds still advance. Restart, on game end or abort,
 * moves it back to x=17 and resets both thresholds.
 */
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour 
{
	private	Transform				_transform = null;
	private	Transform				_characterTransform = null;
	private	float					_nextUpper = 0;
	private	float					_nextLower = 0;
	private int						_consecutiveUppers = 0;
	private int						_consecutiveLowers = 0;
	private bool					_inLadderZone = false;
	
	private void Start () 
	{
		EventManager.AddListener("Game Ended", Restart);
		EventManager.AddListener("Game Aborted", Restart);
		
		_transform = transform;
		// CharacterMovement.characterInstance must already exist when this Start runs.
		_characterTransform = CharacterMovement.characterInstance.transform;
		_transform.SetPosY(0);
		_transform.SetPosZ(0);
		// The first upper obstacle comes 40 units past the start and the first lower one at 5.
		_nextUpper = _transform.position.x + 40;
		_nextLower = _transform.position.x + 5; 
	}
	
	private void Update () 
	{
		_transform.SetPosX(_characterTransform.position.x + 20);
		if(_transform.position.x >= _nextUpper)
			SpawnUpperObstacle();
		if(_transform.position.x >= _nextLower)
			SpawnLowerObstacle();
	}
	
	private void SpawnUpperObstacle(){
		float interval = 10f;
		float delay = 5f;
		
		// Integer Random.Range excludes the max, giving 0 to 9; 5 has no case and a declined anvil
		// breaks early, and both leave _nextUpper unchanged, so the roll repeats next frame.
		switch(Random.Range(0, 10))
		{
			case 0:
			case 1:
				//Do Nothing - 20%
				_nextUpper = _transform.position.x + 3;
				break;
			case 2:
			case 3:
			case 4:
				if(!_inLadderZone)
					ObstaclePool.Instance.SpawnUpperLaser(_transform.position);
				_nextUpper = _transform.position.x + (interval * .15f);
				break;
			case 6:
				//Do Nothing - 10%
				_nextUpper = _transform.position.x + 2;
				break;
			case 7:
				// Anvils fall only in the middle half of each 20-unit band: at x=47 the mod is 7,
				// inside 5..15, so an anvil spawns and the next upper is at 54; at x=62 the mod is
				// 2 and nothing happens.
				float mod = (_transform.position.x % (interval*2f));
				if(mod < (interval * 0.5f) || mod > (interval * 1.5f))
					break;
					
				if(!_inLadderZone)
					ObstaclePool.Instance.SpawnAnvil(_transform.position);
				_nextUpper = _transform.position.x + (interval * 0.7f);
				break;
			case 8:
				//Do Nothing - 10%
				_nextUpper = _transform.position.x + 2;
				break;
			case 9:
				if(!_inLadderZone)
					ObstaclePool.Instance.SpawnSpikes(_transform.position);
				_nextUpper = _transform.position.x + (delay * .8f);
				// Spikes also push the lower schedule 4 units out, so no lower laser comes right
				// after them.
				_nextLower = _transform.position.x + (delay * .8f);
				break;
		}
		
	}
	
	private void SpawnLowerObstacle(){
		float delay = 5f;

		if(!_inLadderZone)
			ObstaclePool.Instance.SpawnLowerLaser(_transform.position);
		// Lower lasers come every 5 units unless spikes pushed the threshold.
		_nextLower = _transform.position.x + delay;
	}

	void OnTriggerEnter(Collider other){
		if(other.transform.name.Contains("LADDER"))
			_inLadderZone = true;
	}
	
	void OnTriggerExit(Collider other){
		if(other.transform.name.Contains("LADDER"))
			_inLadderZone = false;
	}
	
	public void Restart(){
		// The next Update moves the spawner back to 20 ahead of the character, but the thresholds
		// 27 and 22 are taken from x=17.
		_transform.SetPosX(17f);
		_transform.SetPosY(0);
		_transform.SetPosZ(0);
		_nextUpper = _transform.position.x + 10;
		_nextLower = _transform.position.x + 5; 
	}
}
