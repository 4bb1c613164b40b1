/*
 * Raises the sibling ProcessTutorialStep by _processingSpeed each time the player presses a given
 * UI button. The button is found through the step's tutorialUI. Because it may not exist yet,
 * OnEnable and then every Update retry until it is found, after which the added flag stops further
 * attempts. OnDisable detaches the same listener, so enabling again does not add a second one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace FirstExperienceController
{
    [RequireComponent(typeof(ProcessTutorialStep))]
    public class PushButtonProgressChanger : MonoBehaviour
    {
        [SerializeField]
        UIElement buttonToPush;
        [SerializeField]
        float _processingSpeed = 0.25f;
        ProcessTutorialStep processTutorialStep;

        /// <summary>
        /// Set only once a listener is attached; while it is false, Update keeps retrying.
        /// </summary>
        bool added = false;

        /// <summary>
        /// Kept so that RemoveListeners can take the same entry back out of the EventTrigger.
        /// </summary>
        EventTrigger.Entry addedListener;

        void OnEnable()
        {
            processTutorialStep = GetComponent<ProcessTutorialStep>();
            AddListeners();
        }

        void Update()
        {
            AddListeners();
        }

        void AddListeners()
        {
            if (!added)
            {
                var uiElement = processTutorialStep.tutorialUI.GetExternalElement(buttonToPush);
                // An element that is missing or is not a button leaves added false, so the next
                // frame tries again.
                if (uiElement != null && uiElement.type == UIManagebleElementType.Button)
                {
                    var button = uiElement.GetComponent<Button>();
                    if (button != null)
                    {
                        button.onClick.AddListener(AddProgress);
                    }
                    else
                    {
                        // Elements without a Button get a PointerDown entry instead, so progress
                        // is added on press rather than on click.
                        EventTrigger trigger = uiElement.GetComponent<EventTrigger>();
                        addedListener = new EventTrigger.Entry();
                        addedListener.eventID = EventTriggerType.PointerDown;
                        addedListener.callback.AddListener((data) =>
                        {
                            AddProgress();
                        });

                        trigger.triggers.Add(addedListener);
                    }
                    added = true;
                }
            }
        }

        void AddProgress()
        {
            processTutorialStep.Progress += _processingSpeed;
        }

        void RemoveListeners()
        {
            if (added)
            {
                // This lookup goes through GTAUIManager rather than tutorialUI; the listener is
                // removed only if it returns a button-type element.
                var uiElement = GTAUIManager.Instance.UIElementToUIManagebleElement(buttonToPush);
                if (uiElement != null && uiElement.type == UIManagebleElementType.Button)
                {
                    var button = uiElement.GetComponent<Button>();
                    if (button != null)
                    {
                        button.onClick.RemoveListener(AddProgress);
                    }
                    else
                    {
                        EventTrigger trigger = uiElement.GetComponent<EventTrigger>();
                        trigger.triggers.Remove(addedListener);
                    }
                    added = false;
                }
            }
        }

        void OnDisable()
        {
            RemoveListeners();
        }
    }
}
