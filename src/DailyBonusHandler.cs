/*
 * Carries no behaviour: Start is empty, so attaching it changes nothing.
 */
using UnityEngine;

public class DailyBonusHandler : MonoBehaviour 
{
	private void Start()
	{
	}
}
