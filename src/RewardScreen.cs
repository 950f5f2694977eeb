using UnityEngine;

public class RewardScreen : MonoBehaviour 
{	
	[SerializeField] private	UnityEngine.UI.Text m_coinText = null;
	[SerializeField] private	UnityEngine.UI.Text m_scoreText = null;
	
	private void Start()
    {
        // A screen presented in its place cancels the pending move, so it cannot fire after another
        // screen is up; its own presentation does not.
        EventManager.AddListener("Present Screen", HandleScreenDismissed);
    }
	
	private void OnEnable()
	{
		// OnEnable can run while a parent is still inactive; coins are only worked out when the
		// screen is really shown.
		if(gameObject.activeInHierarchy){
			// One coin per 100 points, rounded down: 2,499 points give 24 coins.
			int coins = (int)(ScoreManager.Instance.CurrentScore * 0.01f);

            if (coins != 0)
            {
                // The screen moves to the title after 5 seconds; if there are no coins it moves
                // there at once.
                Invoke("NextScreen", 5f);
                m_coinText.text = coins.ToString();
                m_scoreText.text = string.Format("from {0} loot", ScoreManager.Instance.CurrentScore.ToString("0,0"));
            }
            else
            {
                NextScreen();
            }	
		}
	}
	
	private void OnDisable()
	{
		HandleScreenDismissed();
	}
	
	private void OnDestroy()
	{
		EventManager.RemoveListener("Present Screen", HandleScreenDismissed);
	}
	
	private void HandleScreenDismissed(){
		if(!gameObject.activeInHierarchy)
			CancelInvoke("NextScreen");
	}

	private void NextScreen(){
        ScreenManager.SetScreen("Title Screen");
	}
	
}
