/*
 * Each time the kill screen is enabled, it hides every sequence panel and the continue panel, then
 * shows the panels one at a time for m_sequenceDelay seconds each, and finally the continue panel.
 */
using System.Collections;
using UnityEngine;

public class KillScreenController : MonoBehaviour {

	[SerializeField] private GameObject[] m_sequence;
	[SerializeField] private GameObject m_continuePanel;

	[SerializeField] private float m_sequenceDelay = 3.0f;

	private void OnEnable(){

		foreach (GameObject gameObject in m_sequence) {
			gameObject.SetActive(false);
		}

		m_continuePanel.SetActive (false);

		StartCoroutine (RunSequence ());

	}

	IEnumerator RunSequence(){
	
		foreach (GameObject scoreLine in m_sequence) {
			scoreLine.SetActive(true);
			yield return new WaitForSeconds(m_sequenceDelay);
			scoreLine.SetActive(false);
		}

		m_continuePanel.SetActive (true);

	}

}
