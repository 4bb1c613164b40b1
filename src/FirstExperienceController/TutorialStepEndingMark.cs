namespace FirstExperienceController {
	/// <summary>
	/// How a step ends, and so which transition the tutorial takes. The transition table stores
	/// these as ints, and 0 (none) means no transition.
	/// </summary>
	public enum TutorialStepEndingMark {
		none,
		straight,
		additional1,
		additional2,
		additional3,
		additional4,
		incorrect1,
		incorrect2,
		incorrect3,
		incorrect4
	}
}
