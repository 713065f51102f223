/*
 * Button handlers that quit the app, or show the slider and start loading "mainScene"
 * asynchronously, setting the slider once from its initial progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadPage : MonoBehaviour
{
	public void Quit()
	{
		Application.Quit();
	}

	public void LoadScene()
	{
		this.slider.gameObject.SetActive(true);
		float progress = SceneManager.LoadSceneAsync("mainScene").progress;
		this.slider.value = progress;
		Debug.Log(progress);
	}

	public Slider slider;
}
