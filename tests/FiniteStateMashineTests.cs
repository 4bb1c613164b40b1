/*
 * Checks FiniteStateMashine with three items (indices 0, 1, 2) and a table. NextState(row, mark)
 * gives the state of the first column in that row holding the mark, and CheckValidity fails once
 * two items share an index.
 */
using System.Collections.Generic;
using StateMashines;
using Xunit;

public class FiniteStateMashineTests
{
	private class State : IFiniteStateMashineItem
	{
		public int FSMStateIndex { get; set; }
	}

	[Fact]
	public void MarkLeadsToTheFirstColumnHoldingItAndNoneLeadsNowhere()
	{
		List<IFiniteStateMashineItem> states = new List<IFiniteStateMashineItem> { new State(), new State { FSMStateIndex = 1 }, new State { FSMStateIndex = 2 } };
		// A 2 by 4 table: the missing row reads as 0 and the extra column is dropped.
		FiniteStateMashine fsm = new FiniteStateMashine(states[0], states, null, new int[,] { { 0, 6, 6, 1 }, { 1, 0, 0, 0 } });

		Assert.Same(states[1], fsm.NextState(0, 6));
		Assert.Same(states[0], fsm.NextState(1, 1));
		Assert.Null(fsm.NextState(0, 1));
		// Row 1 holds 0 in columns 1 and 2, yet 0 leads nowhere.
		Assert.Null(fsm.NextState(1, 0));
		Assert.Null(fsm.NextState(2, 1));
		Assert.True(fsm.CheckValidity());

		states[2].FSMStateIndex = 1;
		Assert.False(fsm.CheckValidity());
	}
}
