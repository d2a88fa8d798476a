/*
 * Each time it is enabled, loads the scene named in the static Levelname in the background. Every
 * frame it shows the progress on a filled image and as a percent text; an empty name loads
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using TacticalAI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loadinganim : MonoBehaviour
{
	private AsyncOperation _async;

	public Image _ProgressBarSlider;

	public Text _Loadingnumbertext;

	public static string Levelname = string.Empty;

	private void OnEnable()
	{
		_ProgressBarSlider.fillAmount = 0f;
		StartCoroutine(ieRequestToLoadNextScene());
	}

	private void Update()
	{
		if (_async != null)
		{
			// Unity holds progress at 0.9 until the scene activates, so adding 0.1 lets the bar
			// reach full; 0.45 shows 55.
			_ProgressBarSlider.fillAmount = _async.progress + 0.1f;
			_Loadingnumbertext.text = string.Empty + (int)(_ProgressBarSlider.fillAmount * 100f);
		}
	}

	private IEnumerator ieRequestToLoadNextScene()
	{
		if (Levelname == string.Empty)
		{
			yield break;
		}
		_async = SceneManager.LoadSceneAsync(Levelname);
		yield return _async;
	}
}
