/*
 * Base class for tutorial steps that a Tutorial drives through prepare, start, pause, resume and
 * complete. Start and complete turn the step's object on and off. While the step runs, every phase
 * applies the serialized message, fade, skip-button and game-pause settings to the shared
 * tutorialUI and AppInfo, and clears them while it is paused or complete. Each phase also calls
 * the matching method on every AdditionalEffect on the same object. A subclass ends the step by
 * calling FinishStep with a mark, which the Tutorial receives through OnStepFinished.
 */
using UnityEngine;
using StateMashines;

namespace FirstExperienceController {
	public abstract class TutorialStep : MonoBehaviour, IFiniteStateMashineItem {

		[SerializeField]
		private int stateMashineIndex;

		[SerializeField]
		protected bool activateFade;

		[SerializeField]
		protected string message = string.Empty;

		[SerializeField]
		protected bool showSkipButton;

		[SerializeField]
		protected bool pauseNeeded = true;

		[SerializeField]
		protected TutorialStepEndingMark skipEndMark = TutorialStepEndingMark.incorrect1;

		private AdditionalEffect[] effects;

		public event System.Action OnStepStarted;
		public event System.Action<TutorialStepEndingMark> OnStepFinished;
		public event System.Action OnStepPaused;
		public event System.Action OnStepResumed;

		#region IFiniteStateMashineItem implementation

		/// <summary>
		/// This is serialized so the index set by Tutorial.AutoConfigurate is kept; Tutorial uses
		/// it as the step's state in the machine and in analytics.
		/// </summary>
		public int FSMStateIndex {
			get {
				return stateMashineIndex;
			}
			set {
				stateMashineIndex = value;
			}
		}
		public TutorialUI tutorialUI { get; set; }
		/// <summary>
		/// Tutorial increments this each time the step finishes, and it starts at 0.
		/// </summary>
		public int doneAmount{ get; set; }

		#endregion

		/// <summary>
		/// This is true until StartStep and again after PauseStep or CompleteStep; it is protected,
		/// so subclasses can read it.
		/// </summary>
		protected bool paused = true;

		/// <summary>
		/// This must run before any other phase, because it caches the effects that those phases
		/// loop over; it also hides the step until it starts.
		/// </summary>
		public virtual void PrepareStep() {
			gameObject.SetActive(false);
			effects = GetComponents<AdditionalEffect>();
		}

		public virtual void StartStep() {

			// OnStepStarted fires before the object is activated and the UI is set up.
			if (OnStepStarted != null) {
				OnStepStarted();
			}

			gameObject.SetActive(true);
			paused = false;
			SetGamePause(pauseNeeded);
			EnableFade(activateFade);
			ShowMessage(message);
			SetSkipTutorialButtonActive(showSkipButton);
			InitEffects();
		}

		public virtual void FinishStep(TutorialStepEndingMark mark) {

			// With no subscriber the mark is dropped, and the step keeps running.
			if (OnStepFinished != null) {
				OnStepFinished(mark);
			}
		}

		public virtual void PauseStep() {

			paused = true;
			SetGamePause(false);
			EnableFade(false);
			ShowMessage(string.Empty);
			SetSkipTutorialButtonActive(false);
			PauseEffects();

			if (OnStepPaused != null) {
				OnStepPaused();
			}
		}

		public virtual void ResumeStep() {

			paused = false;
			SetGamePause(pauseNeeded);
			EnableFade(activateFade);
			ShowMessage(message);
			SetSkipTutorialButtonActive(showSkipButton);
			ResumeEffects();

			if (OnStepResumed != null) {
				OnStepResumed();
			}
		}

		public virtual void CompleteStep() {
			gameObject.SetActive(false);
			paused = true;
			SetGamePause(false);
			EnableFade(false);
			ShowMessage(string.Empty);
			SetSkipTutorialButtonActive(false);
			FinishEffects();
		}

		protected void SetGamePause(bool pause) {
			AppInfo.Instance.Pause = pause;
		}

		protected void ShowMessage(string message) {
			tutorialUI.SetMessage(message);
		}

		protected void EnableFade(bool enabled) {
			tutorialUI.ActivateFade(enabled);
		}

		protected void InitEffects() {
			foreach(AdditionalEffect effect in effects) {
				effect.InitEffect();
			}
		}

		protected void FinishEffects() {
			foreach(AdditionalEffect effect in effects) {
				effect.FinishEffect();
			}
		}

		protected void PauseEffects() {
			foreach(AdditionalEffect effect in effects) {
				effect.PauseEffect();
			}
		}

		protected void ResumeEffects() {
			foreach(AdditionalEffect effect in effects) {
				effect.ResumeEffect();
			}
		}

		private void SetSkipTutorialButtonActive(bool active) {
			if (active) {
				tutorialUI.ActivateSkipButton(OnSkipClicked);
			}
			else {
				tutorialUI.DeactivateSkipButton();
			}
		}

		/// <summary>
		/// The skip button ends the step with skipEndMark, which is incorrect1 by default, so
		/// Tutorial pauses this step under a side step unless another mark is set.
		/// </summary>
		private void OnSkipClicked() {
			FinishStep(skipEndMark);
		}
	}

}
