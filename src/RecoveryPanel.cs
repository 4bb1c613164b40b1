/*
 * Shows a recovery panel, loaded from Resources, as the top child of the game menu's user panel.
 * It keeps the app paused every frame until its close button destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecoveryPanel : MonoBehaviour
{
	private const string panelNameInResources = "RecoveryPanel";

	[SerializeField]
	private Text _title;

	[SerializeField]
	private Text _description;

	[SerializeField]
	private Button _closeButton;

	private static RecoveryPanel _instance;

	public static RecoveryPanel Instance => _instance;

	private void Awake()
	{
		_instance = this;
	}

	public static void Show()
	{
		RecoveryPanel original = Resources.Load<RecoveryPanel>(panelNameInResources);
		RectTransform parent = Object.FindObjectOfType<GameMenu>().userPanel.GetComponent<RectTransform>();
		_instance = Object.Instantiate(original, parent, false);
		// Making it the last sibling draws it above the user panel's other children.
		_instance.transform.SetAsLastSibling();
		_instance._closeButton.onClick.AddListener(_instance.Close);
		_instance.GetComponent<RectTransform>().localScale = Vector3.one;
	}

	[ContextMenu("Show")]
	private void ShowPrivate()
	{
		Show();
	}

	private void Update()
	{
		AppInfo.Instance.Pause = true;
	}

	public void Close()
	{
		AppInfo.Instance.Pause = false;
		// Disabling first stops Update from pausing the app again before the deferred Destroy
		// takes effect.
		enabled = false;
		Object.Destroy(_instance.gameObject);
	}
}
