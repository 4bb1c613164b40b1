/*
 * Builds a compliment popup from a prefab loaded by name from Resources and parented under the
 * given transform. With one localization key it shows the small layout holding that text. With two
 * or more it shows the big layout, using the first key as the title and joining the rest as the
 * body. The caller receives the popup's RectTransform to position and later remove.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComplimentMiniPanel : MonoBehaviour
{
    private const string complimentPanelName = "ComplimentMiniPanel";

    [SerializeField]
    private RectTransform smallPanel;

    [SerializeField]
    private Text nameTextBoxSmall;

    [SerializeField]
    private RectTransform bigPanel;

    [SerializeField]
    private Text nameTextBoxBig;

    [SerializeField]
    private Text mainTextBoxBig;

    public static RectTransform ShowComplimentPanel(string[] mainTexts, Transform parent)
    {
        RectTransform prefab = Resources.Load<RectTransform>(complimentPanelName);
        RectTransform retObject = Instantiate<RectTransform>(prefab, parent, false);
        ComplimentMiniPanel itemParent = retObject.GetComponent<ComplimentMiniPanel>();

        // Expects at least one key, because mainTexts[0] is read on both branches; an empty array
        // throws IndexOutOfRangeException.
        if (mainTexts.Length > 1)
        {
            itemParent.smallPanel.gameObject.SetActive(false);
            itemParent.bigPanel.gameObject.SetActive(true);
            itemParent.nameTextBoxBig.text = XLocalization.Get(mainTexts[0]);

            string startText = string.Empty;
            // Keys after the first are joined with no separator, so keys A, B and C give the title
            // A and the body BC.
            for (int i = 1; i < mainTexts.Length; i++)
            {
                startText = string.Format("{0}{1}", startText, XLocalization.Get(mainTexts[i]));
            }

            itemParent.mainTextBoxBig.text = startText;
        }
        else
        {
            itemParent.smallPanel.gameObject.SetActive(true);
            itemParent.bigPanel.gameObject.SetActive(false);
            itemParent.nameTextBoxSmall.text = XLocalization.Get(mainTexts[0]);
        }

        return itemParent.GetComponent<RectTransform>();
    }
}
