/// <summary>
/// The moods of the tutorial's mascot, each with its sprite in GremlinCustomPanel.
/// </summary>
public enum GremlinEmotion
{
	normal,
	sad,
	steep,
	indignation,
	happy,
	serious,
	surprised
}
