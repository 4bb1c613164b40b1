/*
 * Redirects clicks on chosen tutorial UI elements to a configured MethodContainer while the effect
 * runs, then undoes the change. InitEffect sizes the per-element arrays and applies the selected
 * mode. Update reapplies the mode every frame while not paused, so elements TutorialUI could not
 * resolve yet are picked up later; the changed flags keep each element from being changed twice.
 * Add mode attaches a listener or PointerDown entry beside the existing ones. Replace mode swaps
 * in a fresh event or trigger list and keeps the old one. FinishEffect runs the matching undo
 * before setting paused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace FirstExperienceController
{
	[RequireComponent(typeof(TutorialStep))]
	public class ButtonChangeListenersEffect : AdditionalEffect
	{
		[SerializeField]
		private ChangeMode changeMode;

		[SerializeField]
		private List<UIElement> elementsToChangeListners = new List<UIElement>();

		/// <summary>
		/// In replace mode this holds the original onClick event so it can be reassigned later. In
		/// add mode it holds the same live event, so the added listener can be removed from it.
		/// </summary>
		private Button.ButtonClickedEvent[] changedButtonListners = new Button.ButtonClickedEvent[0];
		/// <summary>
		/// In replace mode this holds the original trigger list. In add mode it holds the live
		/// list, from which the added entry is later removed.
		/// </summary>
		private List<EventTrigger.Entry>[] changedTriggersListeners = new List<EventTrigger.Entry>[0];

		/// <summary>
		/// Indexed like elementsToChangeListners. It becomes true once an element is changed and
		/// false again after the undo, so the per-frame passes skip it in between.
		/// </summary>
		private bool[] changed = new bool[0];

		private Button[] buttonsChanged = new Button[0];
		private EventTrigger[] triggersChanged = new EventTrigger[0];

		/// <summary>
		/// Keeps the exact PointerDown entries created in add mode, so RemoveListeners removes only
		/// those instances.
		/// </summary>
		private EventTrigger.Entry[] addedEntries = new EventTrigger.Entry[0];

		[SerializeField]
		private MethodContainer changingMethodContainer;
		private UnityAction changingMethod;

		private TutorialStep step;
		private TutorialUI tutorialUI;

		public override void InitEffect ()
		{
			base.InitEffect ();
			InitPreferences();
			ChangeListners();
		}

		public override void FinishEffect ()
		{
			FlushChangings();
			base.FinishEffect ();
		}

		private void InitPreferences()
		{
			if(step == null)
			{
				step = gameObject.GetComponent<TutorialStep>();
				tutorialUI = step.tutorialUI;
			}

			// With no container the redirect does nothing. Otherwise the delegate is built once
			// and reused across inits, so RemoveListener gets the same instance that AddListener
			// received.
			if(changingMethodContainer == null)
			{
				changingMethod = delegate() {};
			}
			else if(changingMethod == null)
			{
				changingMethod = delegate()   {
					changingMethodContainer.FireMethod();
				};
			} 

			// These arrays are rebuilt on every init, which discards any stored originals. The
			// undo in FinishEffect must therefore run before the next InitEffect.
			changedButtonListners = new Button.ButtonClickedEvent[elementsToChangeListners.Count];
			changedTriggersListeners = new List<EventTrigger.Entry>[elementsToChangeListners.Count];

			buttonsChanged = new Button[elementsToChangeListners.Count];
			triggersChanged = new EventTrigger[elementsToChangeListners.Count];

			changed = new bool[elementsToChangeListners.Count];

			addedEntries = new EventTrigger.Entry[elementsToChangeListners.Count];
		}

		private void ChangeListners()
		{
			switch(changeMode)
			{
				case ChangeMode.add: AddListeners(); break;
				case ChangeMode.replace: ReplaceListeners(); break;
			}
		}

		/// <summary>
		/// Retries every frame, because an element may not be resolvable yet when the effect
		/// starts.
		/// </summary>
		private void Update()
		{
			if(!paused)
			{
				ChangeListners();
			}
		}

		private void ReplaceListeners()
		{
			for(int i = 0; i < elementsToChangeListners.Count; i++)
			{
				if(!changed[i])
				{
					UIManagebleElement currentManagebleElement = tutorialUI.GetExternalElement(elementsToChangeListners[i]);

					// Only elements typed as Button are handled. A Button component is used first,
					// and an EventTrigger only when no Button exists. If neither is found, changed
					// stays false and a later frame retries.
					if(currentManagebleElement != null && currentManagebleElement.type == UIManagebleElementType.Button)
					{
						Button button = currentManagebleElement.GetComponent<Button>();		

						if(button != null)
						{
							changedButtonListners[i] = button.onClick;
							buttonsChanged[i] = button;

							// Assigning a new event instead of clearing the old one leaves the
							// original event and its listeners intact for RestoreListeners.
							button.onClick = new Button.ButtonClickedEvent();
							button.onClick.AddListener(changingMethod);

							changed[i] = true;
						}
						else 
						{
							EventTrigger trigger = currentManagebleElement.GetComponent<EventTrigger>();
							if(trigger != null)
							{
								changedTriggersListeners[i] = trigger.triggers;
								triggersChanged[i] = trigger; 

								// A fresh list is assigned for the same reason, so the original
								// entries survive in changedTriggersListeners.
								trigger.triggers = new List<EventTrigger.Entry>();

								EventTrigger.Entry newEntry = new EventTrigger.Entry();
								
								newEntry.eventID = EventTriggerType.PointerDown;
								newEntry.callback.AddListener((data) => { changingMethod(); });
								trigger.triggers.Add(newEntry);

								changed[i] = true;
							}
						}
					}
				}
			}
		}

		private void RestoreListeners()
		{
			// Buttons and triggers share the changed array. Each index is filled as either a
			// button or a trigger, never both, so the two loops never restore the same element
			// twice.
			for(int i = 0; i < buttonsChanged.Length; i++)
			{
				if(buttonsChanged[i] != null && changed[i])
				{
					buttonsChanged[i].onClick = changedButtonListners[i];
					changed[i] = false;
				}
			}

			for(int i = 0; i < triggersChanged.Length; i++)
			{
				if(triggersChanged[i] != null && changed[i])
				{
					triggersChanged[i].triggers = changedTriggersListeners[i];
					changed[i] = false;
				}
			}
		}

		private void AddListeners()
		{
			for(int i = 0; i < elementsToChangeListners.Count; i++)
			{
				if(!changed[i])
				{
					UIManagebleElement currentManagebleElement = tutorialUI.GetExternalElement(elementsToChangeListners[i]);
					if(currentManagebleElement != null && currentManagebleElement.type == UIManagebleElementType.Button)
					{
						Button button = currentManagebleElement.GetComponent<Button>();		
						
						if(button != null)
						{
							changedButtonListners[i] = button.onClick;
							// The element's existing listeners stay in place; only changingMethod
							// is added.
							button.onClick.AddListener(changingMethod);

							changed[i] = true;
						}
						else 
						{
							EventTrigger trigger = currentManagebleElement.GetComponent<EventTrigger>();
							if(trigger != null)
							{
								// Stores the live list rather than a copy, so a later removal acts
								// on the trigger itself.
								changedTriggersListeners[i] = trigger.triggers;

								EventTrigger.Entry newEntry = new EventTrigger.Entry();
								addedEntries[i] = newEntry;

								newEntry.eventID = EventTriggerType.PointerDown;
								newEntry.callback.AddListener((data) => { changingMethod(); });
								trigger.triggers.Add(newEntry);

								changed[i] = true;
							}
						}
					}
				}
			}
		}

		private void RemoveListeners()
		{
			// For a trigger element, changedButtonListners[i] stays null, so this loop skips it
			// and the second loop handles it. The reverse holds for button elements.
			for(int i = 0; i < changedButtonListners.Length; i++)
			{
				if(changedButtonListners[i] != null && changed[i])
				{
					changedButtonListners[i].RemoveListener(changingMethod);
					changed[i] = false;
				}
			}

			for(int i = 0; i < changedTriggersListeners.Length; i++)
			{
				if(changedTriggersListeners[i] != null && changed[i])
				{
					changedTriggersListeners[i].Remove(addedEntries[i]);
					changed[i] = false;
				}
			}
		} 

		/// <summary>
		/// Picks the undo that matches the mode used to apply the change.
		/// </summary>
		private void FlushChangings()
		{
			switch(changeMode)
			{
				case ChangeMode.add: RemoveListeners(); break;
				case ChangeMode.replace: RestoreListeners(); break;
			}
		}
	}
}
