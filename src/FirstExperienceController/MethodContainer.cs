/*
 * Base for actions that run only when their conditions allow. Awake collects every MethodCondition
 * on the same GameObject. FireMethod runs the overridable Method only if all of those conditions
 * pass, stopping at the first one that fails. With no conditions, Method always runs.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class MethodContainer : MonoBehaviour 
	{
		/// <summary>
		/// Conditions, that must be done to call container method.
		/// </summary>
		private MethodCondition[] conditions = new MethodCondition[0];
		
		protected virtual void Awake () 
		{
			conditions = gameObject.GetComponents<MethodCondition>();
		}

		public void FireMethod()
		{
			if(CheckConditions())
			{
				Method();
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

		protected virtual void Method()
		{

		}
	}

}
