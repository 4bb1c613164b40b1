/*
 * Base class for quest chain items. It holds the start text that EventQuestBase shows, a back
 * reference to the owning chain, and the OnEndItem event that subclasses raise through OnEnd to
 * report success or failure.
 */
using UnityEngine;

public class EventQuestItem : MonoBehaviour
{
    protected EventQuestBase _parrentBaseQuest;
    [SerializeField]
    protected string _startText = "Start text in event quest";
    public delegate void OnEndItemDelegate(bool result);
    public event OnEndItemDelegate OnEndItem;

    public EventQuestBase ParrentBaseQuest
    {
        get { return _parrentBaseQuest; }
        set { _parrentBaseQuest = value; }
    }
    public string StartText
    {
        get { return _startText; }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Not virtual, so subclasses that declare their own OnEnd hide this one and must call
    /// base.OnEnd for the event to fire.
    /// </summary>
    protected void OnEnd(bool result)
    {
        if (OnEndItem != null)
            OnEndItem(result);
    }
}
