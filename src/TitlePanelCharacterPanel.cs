/*
 * Builds a callout panel from a Resources prefab beside a target RectTransform, showing a
 * localized message wrapped onto two lines plus name and price strings. SetTitled instantiates the
 * prefab under a container and hands off to TuneTitle, which fills the texts, stores the target
 * and side, lays the panel out, places the arrow and leaves everything at alpha 0. Every Update
 * then raises alpha to 1 and repeats the layout from the stored target, so the panel tracks the
 * target as it moves. Layout must come before the arrow step, because the arrow step shifts the
 * panel from the position the layout just recorded.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(HorizontalLayoutGroup))]
public class TitlePanelCharacterPanel : MonoBehaviour
{
    /// <summary>
    /// Must name a prefab in a Resources folder that carries this component; SetTitled loads it by
    /// this name on every call.
    /// </summary>
    private const string titlePanelName = "TitlePanelCharacterPanel";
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
    private RectTransform titleTarget;
	private TitlePosition titlePositioning;
	/// <summary>
	/// Panel local position as SetTitlePosition last left it; the arrow step offsets from this
	/// base, which is refreshed every frame, so the shifts never pile up.
	/// </summary>
	private Vector3 titleLocalPosition = Vector3.zero;
	/// <summary>
	/// Negative means not measured yet; the first arrow step stores a value of zero or more, so the
	/// measurement happens once per instance.
	/// </summary>
	private float arrowSideOffset = -1f;

	/// <summary>
	/// Returns the new panel's RectTransform so the caller holds it and can hide or destroy it;
	/// titleTarget must be non-null, since both Instantiate's position and TuneTitle read it.
	/// </summary>
	public static RectTransform SetTitled(RectTransform titleContainer, RectTransform titleTarget, string titleMessage, TitlePosition titlePositioning, string nameAbility,  string priceAbility)
	{
        var res = Resources.Load<TitlePanelCharacterPanel>(titlePanelName);
        var titleUnit = Instantiate(res, titleTarget.position, Quaternion.identity, titleContainer);
		titleUnit.gameObject.transform.position = titleTarget.position;
        var title = titleUnit.GetComponent<RectTransform>();
        titleUnit.TuneTitle(titleTarget, titleMessage, titlePositioning, nameAbility, priceAbility);
        return title;
	}

    private void TuneTitle(RectTransform titleTarget, string titleMessage, TitlePosition titlePosition, string nameAbility, string priceAbility)
	{
        ApplyTitleSizeByText(titleMessage);
		this.titleTarget = titleTarget;
		this.titlePositioning = titlePosition;
        this.nameText.text = nameAbility; 
        this.price.text = priceAbility; 
        // Layout first: it records titleLocalPosition, which UpdateArrowAndPanelColor then offsets
        // to make room for the arrow.
        SetTitlePosition(titleTarget, titlePosition);
		UpdateArrowAndPanelColor(titlePosition);
		// Starts invisible; the first Update sets alpha to 1 after the layout has already run
		// once.
		SetAlpha(0f);
    }

    /// <summary>
    /// Each frame re-applies alpha and the full layout from the stored target and side. SetAlpha(1)
    /// runs before the arrow step, so the inside case, which zeroes the panel image alpha, still
    /// ends transparent.
    /// </summary>
    private void Update()
	{ 
		SetAlpha(1f);
		SetTitlePosition(titleTarget, titlePositioning);
		UpdateArrowAndPanelColor(titlePositioning);
    }

    private void SetAlpha(float alpha)
	{ 
		// GetComponentsInChildren includes this object and by default skips inactive objects, so a
		// deactivated arrow keeps its old alpha until it is shown again.
		var images = GetComponentsInChildren<Image>();
		for (int i = 0; i < images.Length; i++)
			images[i].color = new Color(images[i].color.r, images[i].color.g, images[i].color.b, alpha); 
		var texts = GetComponentsInChildren<Text>();
		for (int i = 0; i < texts.Length; i++)
			texts[i].color = new Color(texts[i].color.r, texts[i].color.g, texts[i].color.b, alpha); 
	}
	/// <summary>
	/// Copies the target's anchors onto the panel and shifts anchoredPosition by half of both sizes
	/// along the chosen side, so with centered pivots the two rects meet edge to edge.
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
			// Example: a target rect 100 high and a panel rect 40 high move the panel (100+40)/2 =
			// 70 up from the target's anchored position.
			panelTransform.anchoredPosition = titleTarget.anchoredPosition + new Vector2(0f, (titleTarget.rect.height + panelTransform.rect.height)/2);
			break;
		case TitlePosition.lower:
			panelTransform.anchorMax = titleTarget.anchorMax;
			panelTransform.anchorMin = titleTarget.anchorMin;
			panelTransform.sizeDelta = titleTarget.sizeDelta;
			panelTransform.anchoredPosition = titleTarget.anchoredPosition - new Vector2(0f, (titleTarget.rect.height + panelTransform.rect.height)/2);
			break;
		// Left and right keep the panel's own width and take only the target's height, then shift
		// by half the sum of both widths.
		case TitlePosition.left: 
			var sizeDeltaY = titleTarget.sizeDelta.y; 
			panelTransform.sizeDelta = new Vector2(panelTransform.sizeDelta.x, sizeDeltaY);
			panelTransform.anchorMax = titleTarget.anchorMax;
			panelTransform.anchorMin = titleTarget.anchorMin;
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
		// Read after the switch, so it includes the offset just applied; in the default case it is
		// whatever position the panel already had.
		titleLocalPosition = panelTransform.localPosition;
	}

    private void ApplyTitleSizeByText(string message)
    {
        // The text shown is XLocalization.Get's result for message, wrapped by DevideText.
        titleText.text = DevideText(XLocalization.Get(message));
    }

    /// <summary>
    /// Pads the text to at least 60 characters, then breaks it into two lines at the space nearest
    /// the middle; a text with no space stays on one line.
    /// </summary>
    private string DevideText(string message)
{
    string output = message;
    // Appends spaces until the string is 60 long; longer strings are left as they are, so the
    // working length is at least 60 and the Length > 1 check always passes.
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
        // Halves around Length / 2: with 60 characters both halves are 30 long, and the second
        // starts at index 30.
        string firstString = message.Substring(0, message.Length / 2);
        string secondString = message.Substring(message.Length / 2, Mathf.RoundToInt((float)message.Length / 2));
        int firstIndex = firstString.LastIndexOf(spliter);
        // firstDist counts back from the end of the first half to its last space; secondDist
        // counts forward from the middle to the next space.
        int firstDist = firstString.Length - firstString.LastIndexOf(spliter);
        int secondDist = secondString.IndexOf(spliter);
        if (firstIndex < 0 && secondDist < 0)
            return output;
        // Breaks before the middle only when the first half's space is strictly closer or the
        // second half has none, and ties go to the second half. firstIndex is non-negative here,
        // because a missing first space makes firstDist larger than any possible secondDist.
        if (secondDist < 0 || firstDist < secondDist)
        {
            firstString = message.Substring(0, firstIndex);
            secondString = message.Substring(firstIndex + 1, message.Length - firstIndex - 1);
        }
        else
        {
            // Trace for "Hello world": padded to 60, the first half ends in a space (firstDist 1)
            // and the second starts with one (secondDist 0), so the break lands at index 30,
            // giving the words plus 19 spaces, then 29 spaces. The space at the break is dropped
            // in both branches.
            firstString = message.Substring(0, message.Length / 2 + secondDist);
            secondString = message.Substring(message.Length / 2 + secondDist + 1, message.Length - message.Length / 2 - secondDist - 1);
        }
        output = string.Format("{0}\n{1}", firstString, secondString);
    }
    return output;
}
	/// <summary>
	/// Shows and turns the arrow toward the target, then pushes the panel away from its laid-out
	/// position by the gap plus half the arrow's size, which leaves room for the arrow between the
	/// panel and the target.
	/// </summary>
	private void UpdateArrowAndPanelColor(TitlePosition titlePosition)
	{
		var arrowTransform = arrow.GetComponent<RectTransform>();
		var spriteTransform = panelImage.GetComponent<RectTransform>();
		// The gap between the arrow and the panel edge, taken on the first pass from the arrow's x
		// position as the prefab places it (the upper and lower cases then set x to 0) and half the
		// panel width.
		if (arrowSideOffset < 0f)
			arrowSideOffset = Mathf.Abs(Mathf.Abs(arrow.transform.localPosition.x) - spriteTransform.rect.width / 2);
switch (titlePosition)
		{
		case TitlePosition.inside:
			// Inside hides the arrow and makes only the panel image transparent, so its texts stay
			// visible over the target.
			arrow.gameObject.SetActive(false);
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 0f);
			break;
		case TitlePosition.left:
    		arrow.gameObject.SetActive(true);
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1f);
            // The arrow goes past the panel's right edge, the side facing the target. Example: a
            // panel 200 wide, a gap of 10 and an arrow 20 wide put the arrow at x 110 and move the
            // panel 10 + 10 = 20 left of its laid-out spot.
            arrowTransform.transform.localPosition = new Vector3(spriteTransform.rect.width / 2 + arrowSideOffset, 0f, 0f);
			arrowTransform.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180));
			panelImage.transform.localPosition = titleLocalPosition - new Vector3(arrowSideOffset + arrowTransform.rect.width / 2, 0f, 0f);
			break;
		case TitlePosition.lower:
    		arrow.gameObject.SetActive(true);
			panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1f);
			// Lower and upper place the arrow along y using the panel's height, but they reuse the
			// gap that was measured along x.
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
