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

		[SerializeField]
		private ProgressPanelSlider progressBar;

		/// <summary>
		/// Each allotted HUD element with its copy above the fade.
		/// </summary>
		private Dictionary<UIManagebleElement, UIManagebleElement> allottedElements = new Dictionary<UIManagebleElement, UIManagebleElement>();

		private List<RectTransform> customPanels = new List<RectTransform>();

		private List<RectTransform> customAnimations = new List<RectTransform>();

		private List<RectTransform> titles = new List<RectTransform>();

		/// <summary>
		/// Each hidden HUD element with whether it was shown before.
		/// </summary>
		private Dictionary<UIManagebleElement, bool> hiddenElements = new Dictionary<UIManagebleElement, bool>();

		/// <summary>
		/// Each highlighted HUD element's outline with its blinks a second.
		/// </summary>
		private Dictionary<Outline, float> highlights = new Dictionary<Outline, float>();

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

		public void ClearMessage() {
			SetMessage(string.Empty);
		}

		/// <summary>
		/// Places the text bar at x and y, fractions of the screen.
		/// </summary>
		public void SetTextBarPosition(float x, float y) {
			Place(textBar.GetComponent<RectTransform>(), x, y);
		}

		public Vector2 GetTextBarPosition() {
			return textBar.GetComponent<RectTransform>().anchorMin;
		}

		/// <summary>
		/// Shows the progress bar at x and y, fractions of the screen, scaled by size unless it is zero
		/// (by its x alone when allSameSize), with the starting progress.
		/// </summary>
		public ProgressPanelSlider AddProgressBar(float start, float x, float y, Vector3 size, bool allSameSize) {
			RectTransform bar = progressBar.GetComponent<RectTransform>();
			Place(bar, x, y);
			if (size != Vector3.zero) {
				bar.localScale = allSameSize ? Vector3.one * size.x : size;
			}
			progressBar.Progress = start;
			progressBar.gameObject.SetActive(true);
			return progressBar;
		}

		public void ClearProgressBar() {
			progressBar.gameObject.SetActive(false);
		}

		/// <summary>
		/// Shows a copy of the animation prefab on the fade at x and y, fractions of the screen, and
		/// returns it.
		/// </summary>
		public RectTransform AddCustomAnimation(RectTransform animationPrefab, float x, float y) {
			RectTransform added = Instantiate(animationPrefab, fade.transform);
			Place(added, x, y);
			customAnimations.Add(added);
			return added;
		}

		/// <summary>
		/// Shows a copy of the animation prefab on the fade where the target is, as large as the
		/// second rect, and returns it.
		/// </summary>
		public RectTransform AddCustomAnimation(RectTransform animationPrefab, RectTransform target, RectTransform sizeTarget) {
			RectTransform added = Instantiate(animationPrefab, fade.transform);
			added.position = target.position;
			added.sizeDelta = new Vector2(sizeTarget.rect.width, sizeTarget.rect.height);
			customAnimations.Add(added);
			return added;
		}

		/// <summary>
		/// Destroys an animation added here; null or one already removed is ignored.
		/// </summary>
		public void RemoveCustomAnimation(RectTransform added) {
			if (added != null && customAnimations.Remove(added)) {
				Destroy(added.gameObject);
			}
		}

		/// <summary>
		/// The HUD's element of this kind, or null.
		/// </summary>
		public UIManagebleElement GetExternalElement(UIElement element) {
			return GTAUIManager.Instance.UIElementToUIManagebleElement(element);
		}

		/// <summary>
		/// Hides the HUD element until ClearHiding; null is ignored.
		/// </summary>
		public void HideElement(UIManagebleElement element) {
			if (element == null) {
				return;
			}
			if (!hiddenElements.ContainsKey(element)) {
				hiddenElements[element] = element.gameObject.activeSelf;
			}
			element.gameObject.SetActive(false);
		}

		/// <summary>
		/// Shows a hidden element again if it was shown before it was hidden.
		/// </summary>
		public void ClearHiding(UIManagebleElement element) {
			bool wasShown;
			if (element != null && hiddenElements.TryGetValue(element, out wasShown)) {
				hiddenElements.Remove(element);
				element.gameObject.SetActive(wasShown);
			}
		}

		/// <summary>
		/// Outlines the element in the colour, offset pixels wide, blinking frequency times a second.
		/// </summary>
		public void HighlightUIElement(UIManagebleElement element, Color color, int offset, float frequency) {
			Outline outline = element.gameObject.AddComponent<Outline>();
			outline.effectColor = color;
			outline.effectDistance = new Vector2(offset, -offset);
			highlights[outline] = frequency;
		}

		/// <summary>
		/// Takes the element's highlight off; null or an element with none is ignored.
		/// </summary>
		public void ClearHighLight(UIManagebleElement element) {
			Outline outline = element != null ? element.GetComponent<Outline>() : null;
			if (outline != null && highlights.Remove(outline)) {
				Destroy(outline);
			}
		}

		/// <summary>
		/// The highlights blink in real time, so they go on while the game is paused.
		/// </summary>
		private void Update() {
			foreach (KeyValuePair<Outline, float> highlight in highlights) {
				Color color = highlight.Key.effectColor;
				color.a = (Mathf.Sin(Time.unscaledTime * highlight.Value * 2f * (float)Math.PI) + 1f) / 2f;
				highlight.Key.effectColor = color;
			}
		}

		/// <summary>
		/// The order of the overlay's canvas among the canvases.
		/// </summary>
		public float GetSortOrder() {
			return GetComponent<Canvas>().sortingOrder;
		}

		public void SetSortOrder(float order) {
			GetComponent<Canvas>().sortingOrder = (int)order;
		}

		/// <summary>
		/// Shows a title with the localized text beside the HUD element, on the fade, and returns it;
		/// null when the HUD has no such element.
		/// </summary>
		public RectTransform AddTitle(UIElement element, string text, TitlePosition position) {
			UIManagebleElement target = GetExternalElement(element);
			if (target == null) {
				return null;
			}
			RectTransform title = TitlePanel.SetTitled(fade.GetComponent<RectTransform>(), target.GetComponent<RectTransform>(), text, position);
			titles.Add(title);
			return title;
		}

		/// <summary>
		/// Destroys a title added here; null or one already removed is ignored.
		/// </summary>
		public void ClearTitle(RectTransform title) {
			if (title != null && titles.Remove(title)) {
				Destroy(title.gameObject);
			}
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
				Place(panel, x, y);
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

		/// <summary>
		/// Anchors the rect at x and y, fractions of its parent.
		/// </summary>
		private static void Place(RectTransform rect, float x, float y) {
			rect.anchorMin = new Vector2(x, y);
			rect.anchorMax = new Vector2(x, y);
			rect.anchoredPosition = Vector2.zero;
		}
	}
}
