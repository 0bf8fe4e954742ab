/*
 * Builds asset paths for world segments, environments and loading screens, prefixing Root unless
 * includeRoot is false. The enum overloads turn the value into its name through EnumHelper and
 * reuse the string versions.
 */
using UnityEngine;

public static class ResourcePaths {
	public static string ViewControllerManager = "UI/ViewControllerManager";

	public static string Segments = "Baked/Segments/";
	public static string Environments = "Baked/Environments/";

	public static string Root = "Assets/Resources/";

	private static string LoadingScreen = "LoadingScreen/";

	public static string FullPath(string local, bool includeRoot = true) {
		if (includeRoot) {
			return Root + local;
		} else {
			return local;
		}
	}

	/// <summary>
	/// With tag "Forest" this gives "Assets/Resources/Baked/Segments/Forest.prefab", or
	/// "Baked/Segments/Forest.prefab" without the root, which LoadPrefab accepts after stripping
	/// the extension.
	/// </summary>
	public static string PathForSegment(string tag, bool includeRoot = true) {
		string local = Segments + tag + ".prefab";
		return FullPath(local, includeRoot);
	}

	public static string PathForSegment(this WorldSegmentTag.Value tag, bool includeRoot = true) {
		return PathForSegment(EnumHelper.GetNameFromEnum<WorldSegmentTag.Value>(tag), includeRoot);
	}

	public static string PathForEnvironment(this WorldSegmentEnvironmentTag.Value tag, bool includeRoot = true) {
		return PathForEnvironment(EnumHelper.GetNameFromEnum<WorldSegmentEnvironmentTag.Value>(tag), includeRoot);
	}

	public static string PathForLoadingScreen(int loadingScreenNumber, bool includeRoot = true) {
		// No extension is added here: number 3 gives "LoadingScreen/LOADINGPAINTING3" before the
		// root.
		string local = string.Format("{0}LOADINGPAINTING{1}", LoadingScreen, loadingScreenNumber);
		return FullPath(local, includeRoot);
	}

	public static string PathForEnvironment(string tag, bool includeRoot = true) {
		string local = Environments + tag + ".prefab";
		return FullPath(local, includeRoot);
	}
}
