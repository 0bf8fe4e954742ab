/// <summary>
/// One page of a comic: a Sprite under Resources.
/// </summary>
public class ComicPanel {

	public string resourcePath;

	public ComicPanel(string resourcePath) {
		this.resourcePath = resourcePath;
	}
}
