/*
 * Switches scenes: loads a named scene on request, and returns to Main on any left mouse release
 * in another scene.
 */
using UnityEngine;

public class GAFSceneController : MonoBehaviour {
	public GAFSceneController()
	{
		
	}
	
	public void RunDemoScene(string _SceneName)
	{
		Application.LoadLevel(_SceneName);
	}
	
	private void Update()
	{
		if (Input.GetMouseButtonUp(0) == true && Application.loadedLevelName != "Main")
		{
			Application.LoadLevel("Main");
		}
		
	}
}
