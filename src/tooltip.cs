using UnityEngine;

public class tooltip : MonoBehaviour {
	/// <summary>
	/// NGUI calls OnTooltip on hover. Bracketed hex codes color the words that follow them.
	/// </summary>
	void OnTooltip () { UITooltip.ShowText("0088FF]This[FF0000]is[00FF00]Tooltip"); }
}
