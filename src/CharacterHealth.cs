/*
 * Tracks the player's hit points and dead state and runs the death and recovery animations, all in
 * response to named events from EventManager. Bomb and obstacle hits take one point while any
 * remain, and the next hit after that kills the player. Every change broadcasts the new count as
 * text. A death plays the death clip, turns off the collider and announces PLAYER_KILLED. Starting
 * or continuing a game restores hit points and turns the collider back on. UnDie plays the death
 * clip backwards and then returns to the hold pose; it runs on game over and when the equip screen
 * is shown while dead.
 */
using UnityEngine;
using System.Collections;

public class CharacterHealth : MonoBehaviour {
	
	public class EVENT
	{
		public const string PLAYER_KILLED = "Player Killed";
		public const string HIT_POINTS_CHANGED = "Player Hit Points Changed";
		public const string EXTRA_LIFE_GRANTED = "Player Extra Life Granted";
	}
	
	[SerializeField]
	private bool m_invincible;
	
	private int hitPoints;
	private bool dead = false;
	
	public Renderer[] characterRenderer;
	
	
	private int _initalHitPoints;
	private bool _regenerate;
	
	private int _lastLootTotal = 0;
	
	/// <summary>
	/// Holds whichever instance ran Awake last.
	/// </summary>
	private static CharacterHealth _instance;
	public static CharacterHealth Instance
	{
		get { return _instance; }
	}
	
	
	private void Awake()
	{
		_instance = this;
		
		EventManager.AddListener("Game Started", HandleGameStart);
		EventManager.AddListener("Game Continued", HandleGameContinued);
		EventManager.AddListener( "Game Aborted", HandleGameOver );
		EventManager.AddListener( "Game Ended", HandleGameOver );
		EventManager.AddListener( "Bomb Collision With Player", HandleBombHit );
		EventManager.AddListener( "Obstacle Collision With Player", HandleObstacleHit );
		EventManager.AddListener( "HatChanged_HatManager", HandleHatSelected );
		EventManager.AddListener( "Present Screen", HandlePresentScreen );
		EventManager.AddListener ( "Player Distance Changed", HandleDistanceChanged);
		EventManager.AddListener("Loot Collision With Player", HandleLootCollision);
	}
	
	private void HandleGameStart()
	{
		// Stops any rewind or flashing still running from the previous round before the values are
		// reset.
		StopAllCoroutines();
		SetHitPoints(_initalHitPoints);
		dead = false;
		this.collider.enabled = true;
		_lastLootTotal = 0;
	}
	
	private void HandleGameOver()
	{
		StartCoroutine(UnDie());
	}
	
	private void HandleGameContinued()
	{
		SetHitPoints(_initalHitPoints);
		dead = false;
		this.collider.enabled = true;
	}
	
	private void HandleBombHit()
	{
		if (m_invincible) {
			return;
		}
		
		// With 2 points, the first hit leaves 1, the second leaves 0, and the third kills.
		if ( hitPoints > 0 )
		{
			RemoveHitPoints(1);
		}
		else
		{
			KillPlayer();
		}
	}
	
	private void HandleObstacleHit()
	{
		if (m_invincible) {
			return;
		}
		
		if ( hitPoints > 0 )
		{
			RemoveHitPoints(1);
		}
		else
		{
			KillPlayer();
		}
	}
	
	private void KillPlayer() {
		animation.Play( "death" );
		dead = true;
		// Turning off the collider stops further collision events from reaching the dead
		// character.
		this.collider.enabled = false;
		
		EventManager.DispatchEvent( EVENT.PLAYER_KILLED );
		
		SetCharacterColorNormal();
	}
	
	private void SetHitPoints(int amount) {
		// Negative totals clamp to zero, so removing 3 from 1 gives 0. The event always carries
		// the stored value.
		hitPoints = amount;
		if ( hitPoints < 0 )
		{
			hitPoints = 0;
		}
		EventManager.DispatchEvent( EVENT.HIT_POINTS_CHANGED, new GameEventInfo( hitPoints.ToString() ) );
	}
	
	public int GetHitPoints() {
		return hitPoints;
	}
	
	private void AddHitPoints(int amount) {
		SetHitPoints(hitPoints + amount);
	}
	
	private void RemoveHitPoints( int amount ) {
		SetHitPoints(hitPoints - amount);
	}
	
	private void HandlePresentScreen( GameEventInfo info ) {
		if ( info.message.Contains( "EquipScreen" ) && dead ) {
			// It is started by name so that StopCoroutine("UnDie") below can cancel it.
			StartCoroutine("UnDie");
		}
		if ( info.message.Contains( "InGameScreen" ) && dead ) {
			// Going back into play mid-rewind cancels the rewind and resets the death clip to play
			// forward from its start.
			StopCoroutine("UnDie");
			animation["death"].speed = 1.0f;
			animation["death"].time = 0.0f;
			dead = false;
		}
		
	}
	
	private IEnumerator UnDie()
	{
		// A negative speed starting at the clip's end plays death in reverse, which takes the
		// clip's full length.
		animation["death"].speed = -1.0f;
		animation["death"].time = animation["death"].length;
		animation.Play("death");
		yield return new WaitForSeconds( animation["death"].length );
		animation["death"].speed = 1.0f;
		animation["death"].time = 0.0f;
		animation.Play( "seg_to_hold" );
		yield return new WaitForSeconds( animation["seg_to_hold"].length );
		animation.Play( "hold" );
		dead = false;
	}
	
	private IEnumerator FlashCharacterRed() {
		// Loops until stopped. PingPong sweeps _Blend from 0 to 1 and back over each two seconds.
		while ( true ) {
			foreach ( Renderer r in characterRenderer ) {
				r.material.SetFloat("_Blend", Mathf.PingPong(Time.time, 1.0f));
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	private void SetCharacterColorNormal() {
		StopCoroutine("FlashCharacterRed");
		foreach( Renderer r in characterRenderer ) {
			r.material.SetFloat( "_Blend", 0.0f );
		}
	}
	

	private void HandleDistanceChanged(GameEventInfo info){
	}
	
	private void HandleHatSelected( GameEventInfo info ) {
	}
	
	private void HandleLootCollision() {
	}

}
