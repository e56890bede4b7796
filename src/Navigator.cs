/*
 * Loads a scene by its build index, replacing the scenes that are open.
 */
using UnityEngine;

public class Navigator : MonoBehaviour
{
	public void NavigateTo(int level)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(level);
	}
}
