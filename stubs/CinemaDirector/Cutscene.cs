// Stand-in for the Cinema Director asset's Cutscene: a played cutscene runs for its duration in game
// time and then raises CutsceneFinished. Its tracks and shots are not rebuilt.
using System;
using UnityEngine;

namespace CinemaDirector
{
	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

	public class CutsceneEventArgs : EventArgs
	{
	}

	public class Cutscene : MonoBehaviour
	{
		[SerializeField]
		private float duration = 30f;

		private float runningTime;

		private bool playing;

		public event CutsceneHandler CutsceneFinished;

		public void Play()
		{
			runningTime = 0f;
			playing = true;
		}

		private void Update()
		{
			if (!playing)
			{
				return;
			}
			runningTime += Time.deltaTime;
			if (runningTime >= duration)
			{
				playing = false;
				if (CutsceneFinished != null)
				{
					CutsceneFinished(this, new CutsceneEventArgs());
				}
			}
		}
	}
}
