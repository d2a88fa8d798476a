/*
 * Thin wrappers: a scene load that replaces all open scenes, and an int's ToString.
 */
using UnityEngine.SceneManagement;

public static class ExtensionsPellatoTM
{
	public static void LoadSceneZenritro(string name)
	{
		SceneManager.LoadScene (name, LoadSceneMode.Single);
	}

	public static string ToStringZenritroFast(this int value)
	{
		return value.ToString ();
	}
}
