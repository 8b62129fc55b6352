// Plain stand-in for the NGUI asset, which can't be had here: the label and texture widgets, the
// grid that centres on a child, the scale tween and the UI camera's last hit, as src/ uses them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public Color color = Color.white;
}

/// <summary>
/// Sits on the grid: centring on a child moves the grid so that the child is in the middle.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback (GameObject centeredObject);

	public OnCenterCallback onCenter;

	public void CenterOn (Transform target)
	{
		transform.localPosition = Vector3.zero - target.localPosition;
		if (onCenter != null)
			onCenter (target.gameObject);
	}
}

/// <summary>
/// While enabled, scales its object from from to to over duration, then disables itself.
/// </summary>
public class TweenScale : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to = Vector3.one;
	public float duration = 1f;
	public float tweenFactor;

	void Update ()
	{
		tweenFactor = System.Math.Min (tweenFactor + Time.deltaTime / duration, 1f);
		transform.localScale = Vector3.Lerp (from, to, tweenFactor);
		if (tweenFactor >= 1f)
			enabled = false;
	}
}

public class UICamera
{
	public static RaycastHit lastHit;
}
