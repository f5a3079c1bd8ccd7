/*
 * Moves the TrailRenderers of two assigned objects into the "FinalSort" sorting layer, at order
 * 20, when the object starts.
 */
using UnityEngine;

public class LayerOrderModifier : MonoBehaviour
{
	private void Start()
	{
		this.trail1.GetComponent<TrailRenderer>().sortingOrder = 20;
		this.trail2.GetComponent<TrailRenderer>().sortingOrder = 20;
		this.trail1.GetComponent<TrailRenderer>().sortingLayerName = "FinalSort";
		this.trail2.GetComponent<TrailRenderer>().sortingLayerName = "FinalSort";
	}

	public GameObject trail1;

	public GameObject trail2;
}
