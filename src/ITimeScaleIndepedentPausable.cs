/// <summary>
/// Extends IPauseListener with UpdatePaused and UpdateResumed, so implementers supply four methods
/// in all.
/// </summary>
public interface ITimeScaleIndepedentPausable : IPauseListener {
	void UpdatePaused();
	void UpdateResumed();
}
