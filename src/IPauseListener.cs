/// <summary>
/// Contract requiring two callbacks, OnPause and OnResume, from every implementer.
/// </summary>
public interface IPauseListener {
	void OnPause();
	void OnResume();
}
