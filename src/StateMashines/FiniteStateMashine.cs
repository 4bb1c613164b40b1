/*
 * A finite state machine whose transitions are codes in a square matrix indexed by position in
 * allStates. Row i, column j holds the code that moves state i to state j, and zero means no move.
 * NextState scans a row for a code, while the finale and validity checks work on each state's
 * FSMStateIndex.
 */
using System.Collections.Generic;

namespace StateMashines
{
	public class FiniteStateMashine
	{
		private IFiniteStateMashineItem startingState;

		private List<IFiniteStateMashineItem> allStates;

		private List<IFiniteStateMashineItem> finaleStates;

		private int[,] transitionMatrix;

		public FiniteStateMashine(IFiniteStateMashineItem startingState, List<IFiniteStateMashineItem> allStates, List<IFiniteStateMashineItem> finalStates, int[,] transitionMatrix)
		{
			this.startingState = startingState;
			this.allStates = allStates;
			finaleStates = finalStates;
			// Copies only the overlap with the given matrix; cells past its bounds stay zero, so
			// those transitions are absent.
			this.transitionMatrix = new int[allStates.Count, allStates.Count];
			for (int i = 0; i < allStates.Count; i++)
			{
				for (int j = 0; j < allStates.Count; j++)
				{
					if (transitionMatrix.GetLength(0) > i && transitionMatrix.GetLength(1) > j)
					{
						this.transitionMatrix[i, j] = transitionMatrix[i, j];
						continue;
					}
					break;
				}
			}
		}

		public IFiniteStateMashineItem NextState(int fromStateIndex, int transition)
		{
			IFiniteStateMashineItem result = null;
			if (transition != 0)
			{
				for (int i = 0; i < transitionMatrix.GetLength(1); i++)
				{
					// The first matching column wins: for row {0,2,5} and code 5 this returns
					// allStates[2], and no match returns null.
					if (transitionMatrix[fromStateIndex, i] == transition)
					{
						result = allStates[i];
						break;
					}
				}
			}
			return result;
		}

		public bool IsThisStateFinale(int FSMStateIndex)
		{
			bool result = false;
			IFiniteStateMashineItem item = allStates.Find((IFiniteStateMashineItem x) => x.FSMStateIndex == FSMStateIndex);
			if (finaleStates != null && finaleStates.Contains(item))
			{
				result = true;
			}
			return result;
		}

		public bool CheckValidity()
		{
			for (int i = 0; i < allStates.Count; i++)
			{
				for (int j = 0; j < allStates.Count; j++)
				{
					if (i != j && allStates[i].FSMStateIndex == allStates[j].FSMStateIndex)
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
