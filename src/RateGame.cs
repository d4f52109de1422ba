/*
 * Rating prompt buttons: OK opens the store page, Later just closes; the Con variants load the
 * Menu scene instead of hiding the prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateGame : MonoBehaviour
{
	public void OK()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shooter");
		base.gameObject.SetActive(false);
	}

	public void Later()
	{
		base.gameObject.SetActive(false);
	}

	public void OKCon()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shooter");
		SceneManager.LoadScene("Menu");
	}

	public void LaterCon()
	{
		SceneManager.LoadScene("Menu");
	}
}
