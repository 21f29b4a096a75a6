using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the target off after time seconds, then back on 2 seconds later, and repeats.
/// </summary>
public class hideOBJ : MonoBehaviour {
	public GameObject pineapple;
	public int time;
	bool isON;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// isON is set before the coroutine starts, so one runs at a time.
		if (!isON)
		{
		isON = true;
		StartCoroutine(HideObject());
		}
	}

	IEnumerator HideObject ()
	{
		yield return new WaitForSeconds(time);
		pineapple.SetActive(false);
		isON = true;
		if(isON)
		{
			StartCoroutine(ActiveObject());
		}
	}
	IEnumerator ActiveObject ()
	{
		yield return new WaitForSeconds(2f);
		pineapple.SetActive(true);
		isON = false;
	}



}
