/*
 * Spins the main camera around its z-axis ever faster, and once the speed is capped it also flies
 * the camera toward the screen centre.
 */
using UnityEngine;

public class DungeonMeetsEnemyEffect : MonoBehaviour
{
	private Vector3 dir;
	public float speed = 300;
	void Start()
	{
		dir = Camera.main.ScreenPointToRay(
			new Vector3(Screen.width / 2, Screen.height / 2, 100)).direction.normalized;
	}

	void Update()
	{
		Vector3 angle = Camera.main.transform.rotation.eulerAngles;
		angle.z = angle.z + speed * Time.deltaTime;
		Camera.main.transform.rotation = Quaternion.Euler(angle);
		// Starting at 300 and gaining 500 per second, the speed reaches the 1000 cap after 1.4
		// seconds.
		speed += 500 * Time.deltaTime;
		if (speed > 1000)
		{
			speed = 1000;
		}
		if (speed >= 1000)
		{
			Camera.main.transform.Translate(dir * 50 * Time.deltaTime
				, Space.World);
		}
	}
}
