namespace FirstExperienceController
{
	/// <summary>
	/// How a tutorial effect changes a button's listeners: adds its own, or replaces them for the step.
	/// </summary>
	public enum ChangeMode
	{
		add,
		replace
	}
}
