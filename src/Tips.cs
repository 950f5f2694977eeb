/*
 * Picks one of three fixed tips; integer Random.Range excludes Length, giving indices 0–2.
 */
using UnityEngine;

public class Tips 
{
	public static string GetRandomTip()
	{
		string[] list = new string[]
		{
			"Never leave valuables unattended",
			"Always ensure your doors are locked",
			"Home alone is a perfect heist film"
		};

		return list[Random.Range(0,list.Length)];
	}

}
