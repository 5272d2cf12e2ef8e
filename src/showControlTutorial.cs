/*
 * Shows the tutorial object at scene start, then a coroutine hides it four seconds later.
 */
using UnityEngine;
using System.Collections;

public class showControlTutorial : MonoBehaviour {
	public GameObject tutorial;
	// Use this for initialization
	void Start () {
		tutorial.SetActive(true);
		StartCoroutine(waitAndHideTutorial(4f));
	}

	IEnumerator waitAndHideTutorial(float wait){
		// Waits in scaled game time, so a zero timeScale delays the hiding.
		yield return new WaitForSeconds(wait);
		tutorial.SetActive(false);
	}
}
