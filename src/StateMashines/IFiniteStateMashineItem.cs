namespace StateMashines
{
	/// <summary>
	/// A state of a FiniteStateMashine; its index is its row and column in the transition matrix.
	/// </summary>
	public interface IFiniteStateMashineItem
	{
		int FSMStateIndex { get; set; }
	}
}
