using UnityEngine;

public class V2_UIRoot_Anchor_RT_OverALL_CS : MonoBehaviour {

    /// <summary>
    /// This class only holds the reference and never reads it.
    /// </summary>
    public AnchorRT2 anchorRT;

	// Use this for initialization
	void Start () {
	
	}

   
}
