using UnityEngine;

/// <summary>
/// One named curved world preset: how far the world bends on each axis and the bias of each bend.
/// </summary>
[System.Serializable]
public class CurvedWorldParams {

	public string name;

	public float xAxisBendSize;
	public float yAxisBendSize;
	public float zAxisBendSize;

	public float xBias;
	public float yBias;
	public float zBias;

	/// <summary>
	/// Blends every value from a to b. The result already carries b's name, so the controller
	/// does not reload b when the transition ends.
	/// </summary>
	public static CurvedWorldParams Lerp(CurvedWorldParams a, CurvedWorldParams b, float t) {
		CurvedWorldParams result = new CurvedWorldParams ();
		result.name = b.name;
		result.xAxisBendSize = Mathf.Lerp (a.xAxisBendSize, b.xAxisBendSize, t);
		result.yAxisBendSize = Mathf.Lerp (a.yAxisBendSize, b.yAxisBendSize, t);
		result.zAxisBendSize = Mathf.Lerp (a.zAxisBendSize, b.zAxisBendSize, t);
		result.xBias = Mathf.Lerp (a.xBias, b.xBias, t);
		result.yBias = Mathf.Lerp (a.yBias, b.yBias, t);
		result.zBias = Mathf.Lerp (a.zBias, b.zBias, t);
		return result;
	}
}
