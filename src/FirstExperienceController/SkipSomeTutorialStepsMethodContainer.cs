/*
 * Subclass of MethodContainer with no additions; firing it runs the empty base Method.
 */
using UnityEngine;

namespace FirstExperienceController
{
	public class SkipSomeTutorialStepsMethodContainer : MethodContainer
	{
		
	}
}
