using System;
using CinemaDirector;
using UnityEngine;

/// <summary>
/// Plays cutscenes: the scene's own by their number, or a copy of a cutscene prefab, and tells
/// when one has finished and the named events that cutscenes send.
/// </summary>
public class CutsceneController : MonoBehaviour
{
	public static CutsceneController Instance;

	public event Action OnCutsceneFinished;

	public event Action<string> OnCustomEvent;

	[SerializeField]
	private Cutscene[] cutscenes = new Cutscene[0];

	/// <summary>
	/// The cutscene started last.
	/// </summary>
	public Cutscene CurrentCutscene { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Plays the scene's cutscene of this number.
	/// </summary>
	public void PlayCutscene(int index)
	{
		Play(cutscenes[index]);
	}

	/// <summary>
	/// Plays a copy of the cutscene prefab; the copy goes when it has finished.
	/// </summary>
	public void PlayCutscene(Cutscene cutscenePrefab)
	{
		Play(Instantiate(cutscenePrefab, transform));
	}

	/// <summary>
	/// Sent by a cutscene's event: raises OnCustomEvent with the event's key.
	/// </summary>
	public void CustomEvent(string key)
	{
		if (OnCustomEvent != null)
		{
			OnCustomEvent(key);
		}
	}

	private void Play(Cutscene cutscene)
	{
		CurrentCutscene = cutscene;
		cutscene.gameObject.SetActive(true);
		cutscene.CutsceneFinished += CutsceneFinished;
		cutscene.Play();
	}

	private void CutsceneFinished(object sender, CutsceneEventArgs e)
	{
		Cutscene cutscene = (Cutscene)sender;
		cutscene.CutsceneFinished -= CutsceneFinished;
		if (Array.IndexOf(cutscenes, cutscene) < 0)
		{
			Destroy(cutscene.gameObject);
		}
		else
		{
			cutscene.gameObject.SetActive(false);
		}

		if (OnCutsceneFinished != null)
		{
			OnCutsceneFinished();
		}
	}
}
