using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FirstExperienceController {
	/// <summary>
	/// The tutorial's overlay over the HUD: the fade, the message in its text bar, the skip button,
	/// the tap-anywhere button that ends a step, copies of HUD elements raised above the fade, and
	/// the custom panels that steps place on the fade.
	/// </summary>
	public class TutorialUI : MonoBehaviour {

		[SerializeField]
		private GameObject fade;

		[SerializeField]
		private GameObject textBar;

		[SerializeField]
		private Text messageText;

		[SerializeField]
		private Button skipButton;

		[SerializeField]
		private Button skipStepButton;

		[SerializeField]
		private Transform allotLayer;

		/// <summary>
		/// Each allotted HUD element with its copy above the fade.
		/// </summary>
		private Dictionary<UIManagebleElement, UIManagebleElement> allottedElements = new Dictionary<UIManagebleElement, UIManagebleElement>();

		private List<RectTransform> customPanels = new List<RectTransform>();

		/// <summary>
		/// The fade's transform, which parents the steps' panels, so they show over the fade.
		/// </summary>
		public Transform Fade {
			get {
				return fade.transform;
			}
		}

		/// <summary>
		/// Dims the screen or not; the fade's panels stay on screen either way.
		/// </summary>
		public void ActivateFade(bool active) {
			fade.GetComponent<Image>().enabled = active;
		}

		/// <summary>
		/// Shows the localized text of a message key; an empty key hides the text bar.
		/// </summary>
		public void SetMessage(string message) {
			bool hasMessage = !string.IsNullOrEmpty(message);
			messageText.text = hasMessage ? XLocalization.Get(message) : string.Empty;
			textBar.SetActive(hasMessage);
		}

		public void ActivateSkipButton(Action onSkip) {
			skipButton.onClick.RemoveAllListeners();
			skipButton.onClick.AddListener(() => onSkip());
			skipButton.gameObject.SetActive(true);
		}

		public void DeactivateSkipButton() {
			skipButton.onClick.RemoveAllListeners();
			skipButton.gameObject.SetActive(false);
		}

		public void AddSkipTutorialStepButton(UnityAction[] actions) {
			foreach(UnityAction action in actions) {
				skipStepButton.onClick.AddListener(action);
			}
			skipStepButton.gameObject.SetActive(true);
		}

		public void RemoveSkipTutorialStepButton() {
			skipStepButton.onClick.RemoveAllListeners();
			skipStepButton.gameObject.SetActive(false);
		}

		/// <summary>
		/// Raises a copy of the HUD element above the fade and returns the copy.
		/// </summary>
		public UIManagebleElement AllotUIElement(UIElement element) {
			UIManagebleElement original = GTAUIManager.Instance.UIElementToUIManagebleElement(element);
			UIManagebleElement copy = Instantiate(original, allotLayer);
			allottedElements[original] = copy;
			return copy;
		}

		/// <summary>
		/// Removes an allotted copy; it takes the copy or its original.
		/// </summary>
		public void ClearAllot(UIManagebleElement element) {
			foreach(KeyValuePair<UIManagebleElement, UIManagebleElement> allotted in allottedElements) {
				if (allotted.Key == element || allotted.Value == element) {
					Destroy(allotted.Value.gameObject);
					allottedElements.Remove(allotted.Key);
					return;
				}
			}
		}

		/// <summary>
		/// Places a panel on the fade at x and y, fractions of the screen; -1 and -1 keep the place
		/// the panel's prefab gives it.
		/// </summary>
		public void AddCustomPanel(RectTransform panel, float x, float y) {
			panel.SetParent(fade.transform, false);
			if (x != -1f || y != -1f) {
				panel.anchorMin = new Vector2(x, y);
				panel.anchorMax = new Vector2(x, y);
				panel.anchoredPosition = Vector2.zero;
			}
			customPanels.Add(panel);
		}

		/// <summary>
		/// Places a panel on the fade at a world position and returns it.
		/// </summary>
		public RectTransform AddCustomPanel(RectTransform panel, Vector3 position) {
			panel.SetParent(fade.transform, false);
			panel.position = position;
			customPanels.Add(panel);
			return panel;
		}

		/// <summary>
		/// Destroys a panel added here, at the end of the frame; null or a panel already removed is
		/// ignored.
		/// </summary>
		public void RemoveCustomPanel(RectTransform panel) {
			if (panel != null && customPanels.Remove(panel)) {
				Destroy(panel.gameObject);
			}
		}
	}
}
