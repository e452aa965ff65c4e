/*
 * Runs the menu scene: it starts music and ads, and on StartGame swaps the visible canvases for
 * the loading canvas, then loads the scene named "main" after a minimum delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour
{
	public static LoadMenu instance;
	public GameObject mainCanvas;
	public GameObject backgroundCanvas;
	public GameObject loadingCanvas;
	public float loadingMinDelay = 2f;
	private Coroutine mainLoadCoroutine;
	private void Awake()
	{
		instance = this;
	}
	private void Start()
	{
		BackgroundMusic.instance.StartPlay();
		AdsManager.instance.Intitalize();
	}
	public void StartGame()
	{
		ActivateLoadMenu();
		mainLoadCoroutine = StartCoroutine(loadMainScene());
	}
	private void ActivateLoadMenu()
	{
		mainCanvas.SetActive(false);
		backgroundCanvas.SetActive(false);
		loadingCanvas.SetActive(true);
	}
	private IEnumerator loadMainScene()
	{
		// Waits in scaled time, so the loading canvas shows for at least loadingMinDelay seconds
		// before the load begins.
		yield return new WaitForSeconds(loadingMinDelay);
		SceneManager.LoadSceneAsync("main");
	}
}
