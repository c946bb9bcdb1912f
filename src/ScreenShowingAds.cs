/*
 * Singleton overlay that starts hidden and, each time it is enabled, hides itself once three
 * seconds of real time have passed, unaffected by timeScale.
 */
using UnityEngine;

public class ScreenShowingAds : MonoBehaviour
{
	public static ScreenShowingAds Instance;

	public float m_time;

	void Awake()
	{
		Instance = this;

		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		m_time = Time.realtimeSinceStartup+3f;
	}
	void Update()
	{
		if(m_time < Time.realtimeSinceStartup)
		{
			gameObject.SetActive(false);
		}
	}
}
