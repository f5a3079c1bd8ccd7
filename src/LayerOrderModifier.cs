using UnityEngine;

// Token: 0x02000063 RID: 99
public class LayerOrderModifier : MonoBehaviour
{
	// Token: 0x06000613 RID: 1555 RVA: 0x0000EF98 File Offset: 0x0000D198
	private void Start()
	{
		// Both trails need a TrailRenderer. The sorting layer "FinalSort" must exist in the
		// project's tag and layer settings; order 20 puts them above lower orders on that layer.
		this.trail1.GetComponent<TrailRenderer>().sortingOrder = 20;
		this.trail2.GetComponent<TrailRenderer>().sortingOrder = 20;
		this.trail1.GetComponent<TrailRenderer>().sortingLayerName = "FinalSort";
		this.trail2.GetComponent<TrailRenderer>().sortingLayerName = "FinalSort";
	}

	// Token: 0x04000388 RID: 904
	public GameObject trail1;

	// Token: 0x04000389 RID: 905
	public GameObject trail2;
}
