/*
 * Shows a callout with an action button beside a target RectTransform, holding a localized
 * two-line message along with name and price strings. SetTitled loads the prefab from Resources
 * under a container, and TuneTitle fills the texts, wires the button to the supplied action, lays
 * the panel beside the target, places the arrow and hides everything at alpha 0. Each Update
 * restores alpha 1 and repeats the layout from the stored target and side, so the panel follows
 * the target. The layout step records the base position that the arrow step then shifts, so their
 * order matters.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(HorizontalLayoutGroup))]
public class TitlePanelCharacterPanelButton : MonoBehaviour
{
    /// <summary>
    /// Prefab name under a Resources folder; the loaded object must carry this component for
    /// Instantiate to produce one.
    /// </summary>
    private const string titlePanelName = "TitlePanelCharacterPanelButton";
	[SerializeField]
	private Image panelImage;
	[SerializeField]
	public Text titleText;
	[SerializeField]
	private RectTransform arrow;
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text price;
    [SerializeField]
    private Button actionButton;
    private RectTransform titleTarget;
	private TitlePosition titlePositioning;
	/// <summary>
	/// Base local position of the panel, recorded by each layout pass and shifted outward by the
	/// arrow step.
	/// </summary>
	private Vector3 titleLocalPosition = Vector3.zero;
	/// <summary>
	/// -1 flags the arrow gap as unmeasured; the first measurement is never negative, so it is
	/// taken only once.
	/// </summary>
	private float arrowSideOffset = -1f;

	/// <summary>
	/// Instantiates at the target's world position under titleContainer and returns the
	/// RectTransform for the caller to keep; ClickButton stays referenced through the button
	/// listener for the panel's lifetime.
	/// </summary>
	public static RectTransform SetTitled(RectTransform titleContainer, RectTransform titleTarget, string titleMessage, TitlePosition titlePositioning, string nameAbility,  string priceAbility, System.Action ClickButton)
	{
        var res = Resources.Load<TitlePanelCharacterPanelButton>(titlePanelName);
        var titleUnit = Instantiate(res, titleTarget.position, Quaternion.identity, titleContainer);
        var title = titleUnit.GetComponent<RectTransform>();
        titleUnit.TuneTitle(titleTarget, titleMessage, titlePositioning, nameAbility, priceAbility, ClickButton);
        return title;
	}

    private void TuneTitle(RectTransform titleTarget, string titleMessage, TitlePosition titlePosition, string nameAbility, string priceAbility, System.Action ClickButton)
	{
        ApplyTitleSizeByText(titleMessage);
		this.titleTarget = titleTarget;
		this.titlePositioning = titlePosition;
        this.nameText.text = nameAbility; 
        this.price.text = priceAbility;
        // The lambda captures ClickButton and calls it on each click, so a null action fails only
        // when the button is pressed. Each TuneTitle call adds one more listener.
        this.actionButton.onClick.AddListener(() => ClickButton());
        // Must run before the arrow step, which reads the titleLocalPosition recorded here.
        SetTitlePosition(titleTarget, titlePosition);
		UpdateArrowAndPanelColor(titlePosition);
		// Hidden until the first Update, by which point one full layout pass has run.
		SetAlpha(0f);
    }

    private void Update()
	{ 
		// Alpha goes to 1 before the arrow step, which lets the inside case set the panel image
		// back to transparent within the same frame.
		SetAlpha(1f);
		SetTitlePosition(titleTarget, titlePositioning);
		UpdateArrowAndPanelColor(titlePositioning);
    }

    private void SetAlpha(float alpha)
	{ 
		// Covers this object and its active descendants, so the button's Image and Text fade along
		// with the rest.
		var images = GetComponentsInChildren<Image>();
		for (int i = 0; i < images.Length; i++)
			images[i].color = new Color(images[i].color.r, images[i].color.g, images[i].color.b, alpha); 
		var texts = GetComponentsInChildren<Text>();
		for (int i = 0; i < texts.Length; i++)
			texts[i].color = new Color(texts[i].color.r, texts[i].color.g, texts[i].color.b, alpha); 
	}
	/// <summary>
	/// Matches the target's anchors and places the panel next to it on the chosen side, offset by
	/// half the target's size plus half the panel's size.
	/// </summary>
	private void SetTitlePosition(RectTransform titleTarget, TitlePosition titlePosition)
	{ 
		var panelTransform = panelImage.GetComponent<RectTransform>(); 
		switch (titlePosition)
		{
		case TitlePosition.inside:
			panelTransform.sizeDelta = titleTarget.sizeDelta;
			panelTransform.anchorMax = titleTarget.anchorMax;
			panelTransform.anchorMin = titleTarget.anchorMin;
			panelTransform.anchoredPosition = titleTarget.anchoredPosition;
			break;
		case TitlePosition.upper:
			panelTransform.anchorMax = titleTarget.anchorMax;
			panelTransform.anchorMin = titleTarget.anchorMin;
			panelTransform.sizeDelta = titleTarget.sizeDelta;
			// Example: a target rect 80 high and a panel rect 80 high put the panel (80+80)/2 = 80
			// above the target.
			panelTransform.anchoredPosition = titleTarget.anchoredPosition + new Vector2(0f, (titleTarget.rect.height + panelTransform.rect.height)/2);
			break;
		case TitlePosition.lower:
			panelTransform.anchorMax = titleTarget.anchorMax;
			panelTransform.anchorMin = titleTarget.anchorMin;
			panelTransform.sizeDelta = titleTarget.sizeDelta;
			panelTransform.anchoredPosition = titleTarget.anchoredPosition - new Vector2(0f, (titleTarget.rect.height + panelTransform.rect.height)/2);
			break;
		case TitlePosition.left: 
			var sizeDeltaY = titleTarget.sizeDelta.y; 
			panelTransform.sizeDelta = new Vector2(panelTransform.sizeDelta.x, sizeDeltaY);
			panelTransform.anchorMax = titleTarget.anchorMax;
			panelTransform.anchorMin = titleTarget.anchorMin;
			// Only the height is copied from the target here; the panel's own width is kept and
			// used in the horizontal offset.
			panelTransform.anchoredPosition = titleTarget.anchoredPosition - new Vector2((titleTarget.rect.width + panelTransform.rect.width)/2, 0f);
			break;
		case TitlePosition.right: 
			sizeDeltaY = titleTarget.sizeDelta.y;
			panelTransform.sizeDelta = new Vector2(panelTransform.sizeDelta.x, sizeDeltaY);
			panelTransform.anchorMax = titleTarget.anchorMax;
			panelTransform.anchorMin = titleTarget.anchorMin;
			panelTransform.anchoredPosition = titleTarget.anchoredPosition + new Vector2((titleTarget.rect.width + panelTransform.rect.width)/2, 0f);
			break;
		default:
			break;
		} 
		// Captured after the offset, so each frame's arrow shift starts from a fresh base.
		titleLocalPosition = panelTransform.localPosition;
	}

    private void ApplyTitleSizeByText(string message)
    {
        // Wraps the string that XLocalization.Get returns for message, not message itself.
        titleText.text = DevideText(XLocalization.Get(message));
    }

    /// <summary>
    /// Pads to 60 characters, then splits into two lines at the space nearest the middle (a text
    /// with no space stays on one line); behaves the same as in TitlePanelCharacterPanel.
    /// </summary>
    private string DevideText(string message)
{
    string output = message;
    // Short strings are padded with trailing spaces to 60; with the padding, a short text usually
    // breaks at the middle, leaving its words on the first line.
    if (message.Length < 60)
    {
        for (int i = message.Length; i < 60; i++)
        {
            output = output.Insert(output.Length, " ");
        }
    }
    message = output;
    if (message.Length > 1)
    {
        char spliter = ' ';
        string firstString = message.Substring(0, message.Length / 2);
        // Example: at length 60 the first half covers indices 0–29 and the second covers 30–59.
        string secondString = message.Substring(message.Length / 2, Mathf.RoundToInt((float)message.Length / 2));
        int firstIndex = firstString.LastIndexOf(spliter);
        // Distances of the nearest space on each side of the middle; -1 from IndexOf means the
        // second half has none.
        int firstDist = firstString.Length - firstString.LastIndexOf(spliter);
        int secondDist = secondString.IndexOf(spliter);
        if (firstIndex < 0 && secondDist < 0)
            return output;
        // Uses the first half's space when it is strictly nearer or is the only one; otherwise it
        // breaks at the second half's space.
        if (secondDist < 0 || firstDist < secondDist)
        {
            firstString = message.Substring(0, firstIndex);
            secondString = message.Substring(firstIndex + 1, message.Length - firstIndex - 1);
        }
        else
        {
            // The break space itself is omitted, so the result is the text before it, a newline,
            // and the text after it.
            firstString = message.Substring(0, message.Length / 2 + secondDist);
            secondString = message.Substring(message.Length / 2 + secondDist + 1, message.Length - message.Length / 2 - secondDist - 1);
        }
        output = string.Format("{0}\n{1}", firstString, secondString);
    }
    return output;
}
	/// <summary>
	/// Places the arrow on the panel's side facing the target, rotated for that side, and moves the
	/// panel outward by the gap plus half the arrow's extent.
	/// </summary>
	private void UpdateArrowAndPanelColor(TitlePosition titlePosition)
	{
		var arrowTransform = arrow.GetComponent<RectTransform>();
		var spriteTransform = panelImage.GetComponent<RectTransform>();
		// The gap between the arrow and the panel edge, derived on the first pass from the arrow's x
		// position as the prefab places it (the upper and lower cases then set x to 0).
		if (arrowSideOffset < 0f)
			arrowSideOffset = Mathf.Abs(Mathf.Abs(arrow.transform.localPosition.x) - spriteTransform.rect.width / 2);
switch (titlePosition)
		{
		case TitlePosition.inside:
			arrow.gameObject.SetActive(false);
			// Inside drops the arrow and clears only the panel image's alpha, so the texts and
			// button remain visible.
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 0f);
			break;
		case TitlePosition.left:
    		arrow.gameObject.SetActive(true);
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1f);
            // Example: a panel 160 wide, a gap of 8 and an arrow 16 wide put the arrow at x 88 and
            // shift the panel 8 + 8 = 16 to the left.
            arrowTransform.transform.localPosition = new Vector3(spriteTransform.rect.width / 2 + arrowSideOffset, 0f, 0f);
			arrowTransform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180));
			panelImage.transform.localPosition = titleLocalPosition - new Vector3(arrowSideOffset + arrowTransform.rect.width / 2, 0f, 0f);
			break;
		case TitlePosition.lower:
    		arrow.gameObject.SetActive(true);
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1f);
			// Vertical cases use the panel's height for the arrow's position, with the same gap
			// that was measured horizontally.
			arrowTransform.transform.localPosition = new Vector3(0f, spriteTransform.rect.height / 2 + arrowSideOffset, 0f);
			arrowTransform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -90));
			panelImage.transform.localPosition = titleLocalPosition - new Vector3(0f, arrowSideOffset + arrowTransform.rect.height / 2, 0f);
			break;
		case TitlePosition.right:
    		arrow.gameObject.SetActive(true);
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1f);
			arrowTransform.transform.localPosition = new Vector3(-spriteTransform.rect.width / 2 - arrowSideOffset, 0f, 0f);
			arrowTransform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0));
			panelImage.transform.localPosition = titleLocalPosition + new Vector3(arrowSideOffset + arrowTransform.rect.width / 2, 0f, 0f);
			break;
		case TitlePosition.upper:
    		arrow.gameObject.SetActive(true);
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1f);
			arrowTransform.transform.localPosition = new Vector3(0f, -spriteTransform.rect.height / 2 - arrowSideOffset, 0f);
			arrowTransform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 90));
			panelImage.transform.localPosition = titleLocalPosition + new Vector3(0f, arrowSideOffset + arrowTransform.rect.height / 2, 0f);
			break;
		default:
			break;
		}
	}
}
