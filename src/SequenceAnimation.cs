/*
 * Coroutine that plays a sequence of child frames spaced speed seconds apart, then hides the whole
 * object.
 */
using UnityEngine;
using System.Collections;

public class SequenceAnimation : MonoBehaviour {
	[SerializeField]
	private GameObject[] Sequence;  

	public IEnumerator Play(float speed)
	{
		gameObject.SetActive(true);
		Sequence[0].SetActive(true);
		yield return new WaitForSeconds(speed);

		// Frame 0 stays active after its wait, while each later frame shows for speed seconds and
		// is then hidden.
		for (int i=1;i<Sequence.Length;i++)
		{
			Sequence[i].SetActive(true);
			yield return new WaitForSeconds(speed);
			Sequence[i].SetActive(false);
		}
		
		
		gameObject.SetActive(false);
	}
	
}
