/*
 * Runs one tutorial as a state machine over its list of steps. On enable it instantiates the
 * tutorial UI from Resources, hands it to each step, builds a FiniteStateMashine from the steps
 * and a transition matrix picked by index, then starts the first listed step. Each step reports
 * back through OnStepFinished with an ending mark, and NextStep picks what follows. Straight and
 * additional marks follow the matrix, incorrect marks pause the current step on a stack while a
 * side step runs, and none resumes the latest paused step. Finished step indices go onto a path
 * stack, which is read for analytics when the tutorial ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using StateMashines;

namespace FirstExperienceController {
	public class Tutorial : MonoBehaviour {

		private const string shortTutorialUIName = "ShortTutorialUI";

		/// <summary>
		/// EndTutorial raises this with the tutorial type just before this object is destroyed.
		/// </summary>
		public event System.Action<TutorialType, bool> OnTutorialEnded;

		[SerializeField]
		private int transitionMatrixIndex;

		[SerializeField]
		private TutorialType type = TutorialType.tutorial;

		[SerializeField]
		private List<TutorialStep> tutorialSteps = new List<TutorialStep>();

		private TutorialUI tutorialUI; 
		private TutorialStep currentTutorialStep;
		private FiniteStateMashine FSM;

		/// <summary>
		/// Holds the FSM state indices of finished steps in finishing order, with the latest on
		/// top; EndTutorial and SearchForSkip consume it by popping.
		/// </summary>
		private Stack<int> doneTutorialPath = new Stack<int>();

		/// <summary>
		/// Holds the steps paused by an incorrect mark, with the latest on top; a none mark resumes
		/// the top one and a straight mark completes them all.
		/// </summary>
		private Stack<TutorialStep> incompletedSteps = new Stack<TutorialStep>();

		[SerializeField]
		private int analyticsSearchStep = 61;

		public TutorialType Type {
			get {
				return type;
			}
		}

		/// <summary>
		/// Returns -1 when no step is current, for example after the machine returned no next
		/// state.
		/// </summary>
		public int currentTutorialStepIndex {
			get{ 
				int index = -1;
				if (currentTutorialStep != null) {
					index = currentTutorialStep.FSMStateIndex;
				}
				return index;
			}
		}
		
		/// <summary>
		/// The order matters: the steps need the UI before PrepareSteps, and the machine's start
		/// state is the first step, which PrepareSteps sets.
		/// </summary>
		private void OnEnable() {
			CreateTutorialUI();
			PrepareSteps();
			InitFiniteStateMashine();
			StartCurrentStep();
		}

		private void CreateTutorialUI() {
			TutorialUI pref = Resources.Load<TutorialUI>(shortTutorialUIName);
			tutorialUI = Instantiate(pref);
		}

		private void PrepareSteps() {
			for(int i = 0; i < tutorialSteps.Count; i++) {
				tutorialSteps[i].tutorialUI = tutorialUI;
				tutorialSteps[i].PrepareStep();
			}
			// The first listed step becomes the start state, and an empty list throws here.
			currentTutorialStep = tutorialSteps[0];
		}

		private void InitFiniteStateMashine() {
			IFiniteStateMashineItem startItem = currentTutorialStep;
			List<IFiniteStateMashineItem> states = new List<IFiniteStateMashineItem>();

			for(int stateIndex = 0; stateIndex < tutorialSteps.Count; stateIndex++) {
				IFiniteStateMashineItem state = tutorialSteps[stateIndex];
				if (state == null) {
					Debug.LogError("This state of FSM is null " + tutorialSteps[stateIndex].name);
				}
				states.Add(state);
			}
			
			// The matrix is picked by transitionMatrixIndex from the shared TransitionMatrixAsset,
			// and its entries are ending marks stored as ints.
			int[,] transitionMatrix = LoadTransitionMatrix(transitionMatrixIndex);

			FSM = new FiniteStateMashine(startItem, states, null, transitionMatrix);

			// An invalid machine is only logged, and the tutorial still starts.
			if (!FSM.CheckValidity()) {
				Debug.LogError("This FSM is not valid");
			}
		}

		private int[,] LoadTransitionMatrix(int index) {
			return TransitionMatrixAsset.LoadTransitionMatrix(index);
		}

		/// <summary>
		/// This context-menu helper rebuilds the step list from direct children that carry a
		/// TutorialStep. It sets each step's state index to its child position, so the third child
		/// gets index 2 even when an earlier child has no step.
		/// </summary>
		[ContextMenu("AutoConfigurate")]
		private void AutoConfigurate() {
			tutorialSteps.Clear();
			for(int i = 0; i < transform.childCount; i++) {
				TutorialStep step = transform.GetChild(i).GetComponent<TutorialStep>();
				if (step != null) {
					tutorialSteps.Add(step);
					IFiniteStateMashineItem finiteStepItem = step as IFiniteStateMashineItem;
					if (finiteStepItem != null) {
						finiteStepItem.FSMStateIndex = i;
					}
					else {
						Debug.LogError("This state of FSM is null " + tutorialSteps[i].name);
					}
				}
			}
		}

		private void StartCurrentStep() {
			if (currentTutorialStep != null) {
				currentTutorialStep.StartStep();
				// A paused step keeps this subscription, so a resumed step needs no new one;
				// FinishCurrentStep and EndIncompletedSteps remove it.
				currentTutorialStep.OnStepFinished += NextStep;
			}
		}

		private void FinishCurrentStep() {
			if (currentTutorialStep != null) {
				// doneAmount counts completions, so a step that is reached again reports a higher
				// count to analytics.
				doneTutorialPath.Push(currentTutorialStep.FSMStateIndex);
				currentTutorialStep.doneAmount++;
				MediatorUnityAnalytics.TutorialCompleteStep(name, currentTutorialStep.FSMStateIndex, currentTutorialStep.doneAmount);
				currentTutorialStep.OnStepFinished -= NextStep;
				currentTutorialStep.CompleteStep();
			}
		}

		/// <summary>
		/// For example, step 3 ends with incorrect1 and the matrix sends it to step 7, so step 3 is
		/// paused on the stack and step 7 starts. If step 7 then ends with none, it completes and
		/// step 3 resumes. If it ends straight instead, step 3 is completed first, and then the
		/// matrix picks what follows step 7.
		/// </summary>
		private void NextStep(TutorialStepEndingMark transition) {
			switch(transition) {
			case TutorialStepEndingMark.none:
				FinishCurrentStep();
				if (incompletedSteps.Count > 0) {
					currentTutorialStep = incompletedSteps.Pop();
					currentTutorialStep.ResumeStep();
				}
				else {
					EndTutorial(true);
				}
				break;
			case TutorialStepEndingMark.straight:
				// Straight discards every paused step before moving on, so none of them can resume
				// later.
				EndIncompletedSteps();
				FinishCurrentStep();
				// FinishCurrentStep leaves currentTutorialStep set, so its index is still
				// available here; a null result, or one that is not a TutorialStep, ends the
				// tutorial.
				currentTutorialStep = FSM.NextState(currentTutorialStep.FSMStateIndex, (int)transition) as TutorialStep;
				if (currentTutorialStep != null) {
					StartCurrentStep();
				}
				else {
					EndTutorial(true);
				}
				break;
			case TutorialStepEndingMark.additional1:
			// Unlike straight, these marks keep the paused steps on the stack, so a later none
			// mark can still return to them.
			case TutorialStepEndingMark.additional2:
			case TutorialStepEndingMark.additional3:
			case TutorialStepEndingMark.additional4:
				FinishCurrentStep();
				currentTutorialStep = FSM.NextState(currentTutorialStep.FSMStateIndex, (int)transition) as TutorialStep;
				if (currentTutorialStep != null) {
					StartCurrentStep();
				}
				else {
					EndTutorial(true);
				}
				break;
			case TutorialStepEndingMark.incorrect1:
			case TutorialStepEndingMark.incorrect2:
			case TutorialStepEndingMark.incorrect3:
			case TutorialStepEndingMark.incorrect4:
				// Incorrect marks keep the current step paused under a side step. If the FSM gives
				// no target, the paused step goes on.
				incompletedSteps.Push(currentTutorialStep);
				// The step is not completed, so its object stays active and it keeps its
				// OnStepFinished subscription.
				currentTutorialStep.PauseStep();
				currentTutorialStep = FSM.NextState(currentTutorialStep.FSMStateIndex, (int)transition) as TutorialStep;
				if (currentTutorialStep != null) {
					StartCurrentStep();
				}
				else {
					Debug.Log("There was no incorrect transition from " + incompletedSteps.Peek().name);
					currentTutorialStep = incompletedSteps.Pop();
					currentTutorialStep.ResumeStep();
				}
				break;
			}
		}

		/// <summary>
		/// When a step is current, it is completed and reported as the last step. Otherwise the
		/// last finished index is popped from the path, which needs at least one finished step.
		/// SearchForSkip runs after that pop, so it does not search that entry.
		/// </summary>
		public virtual void EndTutorial(bool completed) {
			if (currentTutorialStep != null) {
				MediatorUnityAnalytics.TutorialCompleteAll(name, currentTutorialStep.FSMStateIndex);
				currentTutorialStep.CompleteStep();
			}
			else {
				MediatorUnityAnalytics.TutorialCompleteAll(name, doneTutorialPath.Pop());
			}
			SearchForSkip();

			// The UI instance made in CreateTutorialUI is destroyed first, then the event fires,
			// and the tutorial object is destroyed last.
			Destroy(tutorialUI.gameObject);

			if (OnTutorialEnded != null) {
				OnTutorialEnded(type, true);
			}
			Destroy(gameObject);
		}

		/// <summary>
		/// Walks the path back to the latest visit of analyticsSearchStep and reports it with the
		/// two steps before it, for example "_12_40_61". A step missing before it is reported as -1.
		/// </summary>
		private void SearchForSkip() {
			while (doneTutorialPath.Count > 0) {
				// Entries are consumed from the newest back, and if the step is never found the
				// stack ends empty.
				int stepIndex = doneTutorialPath.Pop();
				if (stepIndex == analyticsSearchStep) {
					int[] path = new int[2];
					// If the searched step was the first to finish, both earlier slots stay -1,
					// giving "_-1_-1_61".
					path[1] = doneTutorialPath.Count > 0 ? doneTutorialPath.Pop() : -1;
					path[0] = doneTutorialPath.Count > 0 ? doneTutorialPath.Pop() : -1;

					string stringPath = string.Empty;
					stringPath = string.Format( "_{0}_{1}_{2}", path[0], path[1], stepIndex );

					MediatorUnityAnalytics.TutorialSkipStep(name, stringPath);
					break;
				}
			}
		}

		/// <summary>
		/// Completes every paused step and removes its NextStep subscription, so it stops reacting
		/// to its own finish events.
		/// </summary>
		private void EndIncompletedSteps() {
			while (incompletedSteps.Count > 0) {
				TutorialStep endingStep = incompletedSteps.Pop();
				endingStep.OnStepFinished -= NextStep;
				endingStep.CompleteStep();
			}
			incompletedSteps.Clear();
		}
	}
}
