/*
 * Shows a localized caption beside a UI target, with an arrow between them. SetTitled loads the
 * prefab from Resources and instantiates it under the container at the target's position. It then
 * hands the panel to TuneTitle, which writes the text split into two lines, stores the target and
 * side, places the panel and arrow, and sets every child to alpha zero. From the next frame on,
 * Update makes the children opaque and repeats the placement, so the caption follows the target as
 * it moves or resizes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(HorizontalLayoutGroup))]
public class TitlePanel : MonoBehaviour {

	[SerializeField] Image    panelImage;
	[SerializeField] public Text     titleText;
	[SerializeField] RectTransform     arrow;
    
    const string titlePanelName = "TitlePanel";

    RectTransform titleTarget;
    TitlePosition titlePositioning;
    Vector3 titleLocalPosition = Vector3.zero;
    float offset = -1;

    /// <summary>
    /// Returns the new panel's RectTransform. titleTarget is stored and read every frame, so it
    /// must outlive the panel.
    /// </summary>
    public static RectTransform SetTitled(RectTransform titleContainer, RectTransform titleTarget, string titleMessage, TitlePosition titlePositioning)
    {
        var prefab = Resources.Load<TitlePanel>(titlePanelName);
        var panel = Instantiate(prefab, titleTarget.position, Quaternion.identity, titleContainer);
        var rt = panel.GetComponent<RectTransform>();
        panel.TuneTitle(titleTarget, titleMessage, titlePositioning);

        return rt;
    }

	void TuneTitle(RectTransform titleTarget, string titleMessage, TitlePosition titlePosition)
	{
		ApplyTitleSizeByText (titleMessage);
        this.titleTarget = titleTarget;
		this.titlePositioning = titlePosition;
		SetTitlePosition (titleTarget, titlePosition);
		UpdateArrowAndPanelColor (titlePosition);
        // Hides the panel for the frame it was created in; Update restores full alpha on the next
        // frame.
        SetAlpha(0);
	}
    void Update(){
        // GetComponentsInChildren skips inactive objects by default, so a hidden arrow keeps its
        // own alpha.
        SetAlpha(1);
        SetTitlePosition(titleTarget, titlePositioning);
        // Runs after SetAlpha, so the inside case's transparent panel image overrides the alpha of
        // 1 set just before it.
        UpdateArrowAndPanelColor(titlePositioning);
    }

    void SetAlpha(float alpha)
    {
        Image[] graphics = GetComponentsInChildren<Image>();
        for (int i = 0; i < graphics.Length; i++)
        {
            graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, alpha);
        }
        
        Text[] texts = GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = new Color(texts[i].color.r, texts[i].color.g, texts[i].color.b, alpha);
        }
    }

    void SetTitlePosition (RectTransform titleTarget, TitlePosition titlePosition)
	{
        var titlePanelRectTransform = panelImage.GetComponent<RectTransform>();
		switch (titlePosition) {
		// Inside copies the target's size, anchors and position, so the panel covers the target.
		case TitlePosition.inside:
            titlePanelRectTransform.sizeDelta = titleTarget.sizeDelta;
            titlePanelRectTransform.anchorMax = titleTarget.anchorMax;
            titlePanelRectTransform.anchorMin = titleTarget.anchorMin;
            titlePanelRectTransform.anchoredPosition = titleTarget.anchoredPosition;
			break;
		case TitlePosition.upper:
            titlePanelRectTransform.anchorMax = titleTarget.anchorMax;
            titlePanelRectTransform.anchorMin = titleTarget.anchorMin;
            titlePanelRectTransform.sizeDelta = titleTarget.sizeDelta;
            // Shifts up by half of each height so the edges meet. Because sizeDelta is copied
            // first, the panel height read here is already the new one. For example, heights of
            // 100 and 40 give a shift of 70.
            titlePanelRectTransform.anchoredPosition = titleTarget.anchoredPosition + new Vector2(0, (titleTarget.rect.height + titlePanelRectTransform.rect.height) / 2);
			break;
		case TitlePosition.lower:
            titlePanelRectTransform.anchorMax = titleTarget.anchorMax;
            titlePanelRectTransform.anchorMin = titleTarget.anchorMin;
            titlePanelRectTransform.sizeDelta = titleTarget.sizeDelta;
            titlePanelRectTransform.anchoredPosition = titleTarget.anchoredPosition - new Vector2(0, (titleTarget.rect.height + titlePanelRectTransform.rect.height) / 2);
			break;
		case TitlePosition.left:
                float height = titleTarget.sizeDelta.y;
            titlePanelRectTransform.sizeDelta = new Vector2(titlePanelRectTransform.sizeDelta.x, height);
            titlePanelRectTransform.anchorMax = titleTarget.anchorMax;
            titlePanelRectTransform.anchorMin = titleTarget.anchorMin;
            // Shifts left by half of each width; for example, widths of 200 and 120 move the panel
            // 160 left of the target's anchored position.
            titlePanelRectTransform.anchoredPosition = titleTarget.anchoredPosition - new Vector2((titleTarget.rect.width + titlePanelRectTransform.rect.width) / 2 , 0);
			break;
		case TitlePosition.right:
                height = titleTarget.sizeDelta.y;
            titlePanelRectTransform.sizeDelta = new Vector2(titlePanelRectTransform.sizeDelta.x, height);
            titlePanelRectTransform.anchorMax = titleTarget.anchorMax;
            titlePanelRectTransform.anchorMin = titleTarget.anchorMin;
            titlePanelRectTransform.anchoredPosition = titleTarget.anchoredPosition + new Vector2((titleTarget.rect.width + titlePanelRectTransform.rect.width) / 2, 0);
			break;
		}
        // Recorded before UpdateArrowAndPanelColor moves the panel image, which then offsets from
        // this fresh value, so the arrow offset does not pile up from frame to frame.
        titleLocalPosition = titlePanelRectTransform.localPosition;
    }

    void ApplyTitleSizeByText(string message)
    {
        // The key is localized through XLocalization before splitting, so the split follows the
        // translated text.
        titleText.text = DevideText(XLocalization.Get(message));
    }

    /// <summary>
    /// Splits a message into two lines at the space nearest its middle. A message of one character
    /// or less, or with no space, is returned unchanged.
    /// </summary>
    string DevideText(string message)
    {
        string finalMessage = message;
        if (message.Length > 1)
        {
            char separator = ' ';
			// The message is halved at Length / 2. The upper half is searched backwards and the
			// lower half forwards for the space closest to the middle.
			string upperLine = message.Substring(0, message.Length / 2);
			string lowerLine = message.Substring(message.Length / 2, Mathf.RoundToInt(message.Length / 2f));

			int upperSeparatorIndex = upperLine.LastIndexOf(separator);
			// This is the distance from the middle back to the space. With no space, LastIndexOf
			// gives -1, which makes this length plus one, larger than any lower distance.
			int upperDistance = upperLine.Length - upperLine.LastIndexOf(separator);
			int lowerDistance = lowerLine.IndexOf(separator);
			if (upperSeparatorIndex < 0 && lowerDistance < 0)
				return finalMessage;

			// Ties go to the lower half. For example, "good luck pilots" (16 chars) has halves
			// "good luc" and "k pilots", with upper distance 4 and lower distance 1, so it splits
			// after "luck" into "good luck" and "pilots".
			if (lowerDistance < 0 || upperDistance < lowerDistance)
			{
				upperLine = message.Substring(0, upperSeparatorIndex);
				lowerLine = message.Substring(upperSeparatorIndex + 1, message.Length - upperSeparatorIndex - 1);
			}
			else
			{
				// lowerDistance counts from the middle, so Length / 2 plus it gives the space's
				// index in the whole message, and the space itself is dropped.
				upperLine = message.Substring(0, message.Length / 2 + lowerDistance);
				lowerLine = message.Substring(message.Length / 2 + lowerDistance + 1, message.Length - message.Length / 2 - lowerDistance - 1);
			}

			finalMessage = string.Format("{0}\n{1}", upperLine, lowerLine);
        }
        
        return finalMessage;
    }

    void UpdateArrowAndPanelColor(TitlePosition titlePosition)
    {
        var arrowRectTransform = arrow.GetComponent<RectTransform>();
        var panelRectTransform = panelImage.GetComponent<RectTransform>();

        // Gap between the arrow and the panel edge, taken on the first pass from the arrow's x as
        // the prefab places it (the upper and lower cases then set x to 0) and reused along either
        // axis.
        if (offset < 0)
            offset = Mathf.Abs(Mathf.Abs(arrow.localPosition.x) - panelRectTransform.rect.width / 2);

        // Inside hides the arrow and makes the panel image transparent. Each other side shows the
        // arrow and puts it on the panel edge facing the target, at offset distance, with a fixed
        // rotation. It then moves the panel image away from titleLocalPosition by offset plus half
        // the arrow's size, so the arrow fits between them.
        switch (titlePosition)
        {
            case TitlePosition.inside:
                arrow.gameObject.SetActive(false);
                panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 0);
                break;
            case TitlePosition.left:
                arrow.gameObject.SetActive(true);
                panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1);
                // For example, with panel width 200, offset 10 and arrow width 20, the arrow sits
                // at x 110 and the panel moves 20 left of its placed position.
                arrowRectTransform.transform.localPosition = new Vector3(panelRectTransform.rect.width / 2 + offset, 0, 0);
                arrowRectTransform.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                panelImage.transform.localPosition = titleLocalPosition - new Vector3(offset + arrowRectTransform.rect.width / 2, 0, 0);
                break;
            case TitlePosition.lower:
                arrow.gameObject.SetActive(true);
                panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1);
                arrowRectTransform.transform.localPosition = new Vector3(0, panelRectTransform.rect.height / 2 + offset, 0);
                arrowRectTransform.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                panelImage.transform.localPosition = titleLocalPosition - new Vector3(0, offset + arrowRectTransform.rect.height / 2, 0);
                break;
            case TitlePosition.right:
                arrow.gameObject.SetActive(true);
                panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1);
                arrowRectTransform.transform.localPosition = new Vector3(-panelRectTransform.rect.width / 2 - offset, 0, 0);
                arrowRectTransform.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                panelImage.transform.localPosition = titleLocalPosition + new Vector3(offset + arrowRectTransform.rect.width / 2, 0, 0);
                break;
            case TitlePosition.upper:
                arrow.gameObject.SetActive(true);
                panelImage.color = new Color(panelImage.color.r, panelImage.color.g, panelImage.color.b, 1);
                arrowRectTransform.transform.localPosition = new Vector3(0, -panelRectTransform.rect.height / 2 - offset, 0);
                arrowRectTransform.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                panelImage.transform.localPosition = titleLocalPosition + new Vector3(0, offset + arrowRectTransform.rect.height / 2, 0);
                break;
        }
    }
}
