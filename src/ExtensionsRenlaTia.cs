using UnityEngine;
using UnityEngine.SceneManagement;

public static class ExtensionsRenlaTia
{
	/// <summary>
	/// Makes count inactive objects of the given name under one root that survives scene loads.
	/// </summary>
	public static void createPoolsFor(string name, int count)
	{
		GameObject pool = new GameObject (name + " pool");
		Object.DontDestroyOnLoad (pool);
		for (int i = 0; i < count; i++) {
			GameObject obj = new GameObject (name);
			obj.transform.parent = pool.transform;
			obj.SetActive (false);
		}
	}

	/// <summary>
	/// Loads beside the scenes already open, so the caller keeps running.
	/// </summary>
	public static AsyncOperation LoadSceneBtm(string name)
	{
		return SceneManager.LoadSceneAsync (name, LoadSceneMode.Additive);
	}
}
