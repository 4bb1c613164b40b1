/*
 * Starts a tutorial of the configured type once this object's conditions hold, then destroys its
 * own GameObject. Start takes the controller singleton and gathers the MethodConditions on this
 * object. Each Update destroys the activator at once if progress for the type is already recorded.
 * Otherwise, when all conditions pass, it asks the controller to start the tutorial, and it
 * self-destructs only if the start succeeds; a failed start is retried next frame.
 */
using UnityEngine;

namespace FirstExperienceController
{
    public class TutorialActivator : MonoBehaviour
    {
        [SerializeField]
		protected TutorialType tutorialType = TutorialType.tutorial;
        
		protected FirstExpirienceController FEC;

		protected MethodCondition[] conditions;

		protected virtual void Start()
		{
			InitActivator();
        }

		/// <summary>
		/// Init script references.
		/// </summary>
        protected virtual void InitActivator()
		{
			FEC = FirstExpirienceController.Instance;
			conditions = gameObject.GetComponents<MethodCondition>();
		}

		protected virtual void Update()
		{
			if(FEC.GetProgress(tutorialType))
			{
				DestroyActivator();
				return;
			}

			bool result = CheckConditions();

			if(result)
			{
				bool tutorialStarted = FEC.StartTutorial(tutorialType);
				if(tutorialStarted)
				{
					DestroyActivator();
				}
			} 
		}

		protected virtual bool CheckConditions()
		{
			bool result = true;

			foreach(MethodCondition condition in conditions)
			{
				if(!(condition.Condition()))
				{
					result = false;
					break;
				}
			}

			return result;
		}

		protected virtual void DestroyActivator()
		{
			Destroy(gameObject);
		}
    }
}
