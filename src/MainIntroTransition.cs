/*
 * Loops for the object's lifetime, playing one of the two critter animations at random.
 * Random.Range(0, 2) yields 0 or 1, so each has an even chance. After 3.5 seconds the guard
 * animation plays, and the whole cycle repeats every 8.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class MainIntroTransition : MonoBehaviour
{
	public GameObject Critter1;
	public GameObject Critter2;
	public GameObject Guard;

	IEnumerator Start()
	{
		while (true)
		{
			int rnd = Random.Range(0, 2);
			if (rnd == 1)
			{
				Critter1.GetComponent<Animation>().Play();
			}
			else
			{
				Critter2.GetComponent<Animation>().Play();
			}

			yield return new WaitForSeconds(3.5f);

			Guard.GetComponent<Animation>().Play();

			yield return new WaitForSeconds(5);
		}
	}
}
