/*
 * Keeps a loading canvas alive across a scene change. Initialize marks it persistent, waits
 * beforeDelay real-time seconds and loads the scene by build index. Once the target scene arrives,
 * it waits afterDelay and destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingCanvas : MonoBehaviour
{
	public Animator canvasAnimator;
	private float beforeLoadDelay;
	private float afterLoadDelay;
	private int targetSceneID;
	public void Initialize(int scene, float beforeDelay, float afterDelay)
	{
		DontDestroyOnLoad(gameObject);
		targetSceneID = scene;
		beforeLoadDelay = beforeDelay;
		afterLoadDelay = afterDelay;
		StartCoroutine(loadProcess());
	}
	private IEnumerator loadProcess()
	{
		yield return new WaitForSecondsRealtime(beforeLoadDelay);
		SceneManager.LoadSceneAsync(targetSceneID);
	}
	private IEnumerator afterLoadProcess()
	{
		yield return new WaitForSecondsRealtime(afterLoadDelay);
		Destroy(gameObject);
	}
	private void OnLevelWasLoaded(int level)
	{
		// If any other scene loads, the canvas is destroyed at once.
		if (level == targetSceneID)
		{
			StartCoroutine(afterLoadProcess());
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
