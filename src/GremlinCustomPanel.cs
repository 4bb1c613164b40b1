/*
 * Gremlin dialog window created from a Resources prefab by ShowGremlinPanel. The static method
 * fills the localized title, message and button label, wires the optional start and skip
 * callbacks, and shows or hides the skip button. It then picks the character sprite for the
 * requested emotion and returns the RectTransform for the caller to place.
 */
using UnityEngine;
using UnityEngine.UI;

public class GremlinCustomPanel : MonoBehaviour
{
    private const string gremlinPanelName = "GremlinCustomPanel";

    public bool skipIsActive;

    [SerializeField]
    private Image chiiwiiImage;

    [SerializeField]
    public Text panelNameTextBox;

    [SerializeField]
    public Text mainTextBox;

    [SerializeField]
    public Text startButtonTextBox;

    [SerializeField]
    public Button startButton;

    [SerializeField]
    public Button skipButton;

    /// <summary>
    /// One sprite for each GremlinEmotion case handled in SetChiiwiiEmotion, assigned on the
    /// prefab.
    /// </summary>
    [SerializeField]
    private Sprite normalSprite;
    [SerializeField]
    private Sprite sadSprite;
    [SerializeField]
    private Sprite steepSprite;
    [SerializeField]
    private Sprite indignationSprite;
    [SerializeField]
    private Sprite happySprite;
    [SerializeField]
    private Sprite seriousSprite;
    [SerializeField]
    private Sprite surprisedSprite;

    /// <summary>
    /// skipIsAvailable defaults to false, so the skip button stays hidden unless requested, even
    /// when OnSkip is given.
    /// </summary>
    public static RectTransform ShowGremlinPanel(string panelName, string[] mainTexts, string startButtonText, UnityEngine.Events.UnityAction OnStart, Transform parent, GremlinEmotion emotion, UnityEngine.Events.UnityAction OnSkip, bool skipIsAvailable = false)
    {
        RectTransform prefab = Resources.Load<RectTransform>(gremlinPanelName);
        RectTransform retObject = Instantiate<RectTransform>(prefab, parent, false);
        GremlinCustomPanel itemParent = retObject.GetComponent<GremlinCustomPanel>();

        itemParent.GetComponent<RectTransform>().localScale = Vector3.one;

        itemParent.panelNameTextBox.text = XLocalization.Get(panelName);

        string startText = string.Empty;
        // Each message key is localized and followed by a space, newline, space, newline. Keys A
        // and B therefore give A, blank spacing, B and trailing spacing; an empty array leaves the
        // body empty.
        for (int i = 0; i < mainTexts.Length; i++)
        {
            startText = string.Format("{0}{1} \n \n", startText, XLocalization.Get(mainTexts[i]));
        }

        itemParent.mainTextBox.text = startText;
        itemParent.startButtonTextBox.text = XLocalization.Get(startButtonText);

        // A null callback adds no listener, so this call gives that button no action.
        if (OnStart != null)
        {
            itemParent.startButton.onClick.AddListener(OnStart);
        }

        if (OnSkip != null)
        {
            itemParent.skipButton.onClick.AddListener(OnSkip);
        }

        itemParent.skipButton.gameObject.SetActive(skipIsAvailable);

        itemParent.SetChiiwiiEmotion(emotion);

        return itemParent.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Emotions without a case leave whatever sprite the prefab's image already holds.
    /// </summary>
    private void SetChiiwiiEmotion(GremlinEmotion emotion)
    {
        switch (emotion)
        {
            case GremlinEmotion.normal:
                chiiwiiImage.sprite = normalSprite;
                break;

            case GremlinEmotion.sad:
                chiiwiiImage.sprite = sadSprite;
                break;

            case GremlinEmotion.steep:
                chiiwiiImage.sprite = steepSprite;
                break;

            case GremlinEmotion.indignation:
                chiiwiiImage.sprite = indignationSprite;
                break;

            case GremlinEmotion.happy:
                chiiwiiImage.sprite = happySprite;
                break;

            case GremlinEmotion.serious:
                chiiwiiImage.sprite = seriousSprite;
                break;

            case GremlinEmotion.surprised:
                chiiwiiImage.sprite = surprisedSprite;
                break;
        }
    }
}
