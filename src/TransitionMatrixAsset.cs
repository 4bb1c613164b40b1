/*
 * Holds the tutorial transition matrices as a ScriptableObject loaded once from Resources, with a
 * new empty instance as the fallback when no asset is found. Each matrix is stored as an array of
 * rows of ending marks, and LoadTransitionMatrix copies one of them into a two-dimensional int
 * array for the tutorial state machine.
 */
using UnityEngine;
using FirstExperienceController;

public class TransitionMatrixAsset : ScriptableObject {

	[System.Serializable]
	public class TransitionMatrixString {
		public TutorialStepEndingMark[] transitionMatrixString;

		public TransitionMatrixString() {
			transitionMatrixString = new TutorialStepEndingMark[0];
		}
	}

	[System.Serializable]
	public class TransitionMatrix {
		public TransitionMatrixString[] transitionMatrix = new TransitionMatrixString[0];
	}

	private const string transitionMatrixAssetPath = "Resources";
	private const string transitionMatrixAssetName = "TransitionMatrixAsset";
	private const string transitionMatrixExtension = ".asset";

	private static TransitionMatrixAsset instance;



	/// <summary>
	/// The instance is cached after the first access; a missing asset yields an instance with no
	/// matrices, so any LoadTransitionMatrix call then throws on the index.
	/// </summary>
	public static TransitionMatrixAsset Instance {
		get {
			if (instance == null) {
				instance = Resources.Load<TransitionMatrixAsset>(transitionMatrixAssetName);
				if (instance == null) {
					instance = ScriptableObject.CreateInstance<TransitionMatrixAsset>();
				}
				
			}

			return instance;
		}
	}
	
	[SerializeField] private bool readyToStandartify;
	[SerializeField] private bool readyToManipulate;
	[SerializeField] private int manipulateMatrix;
	[SerializeField] private int manipulateMatrixElementIndex;
	[SerializeField] private int standardMatrixSize = 58;

	[SerializeField] private TransitionMatrix[] transitionMatrixes = new TransitionMatrix[0];

	public static int[,] LoadTransitionMatrix(int index) {
		// The size comes from the first row's length and the row count, so every row must be as
		// long as the first and the count of rows must equal it; for example, 4 rows of 4 marks
		// give a 4-by-4 array.
		int[,] transitionMatrix = new int[Instance.transitionMatrixes[index].transitionMatrix[0].transitionMatrixString.Length, Instance.transitionMatrixes[index].transitionMatrix.Length];
		
		for(int stateIndex = 0; stateIndex < Instance.transitionMatrixes[index].transitionMatrix.Length; stateIndex++) {
			for(int elementIndex = 0; elementIndex < Instance.transitionMatrixes[index].transitionMatrix[stateIndex].transitionMatrixString.Length; elementIndex++) {
				
				// Each cell keeps the mark's enum value, so cell [row, element] holds entry
				// elementIndex of stored row stateIndex.
				transitionMatrix[stateIndex, elementIndex] = (int)Instance.transitionMatrixes[index].transitionMatrix[stateIndex].transitionMatrixString[elementIndex];
			}
		}
		return transitionMatrix;
	}
}
