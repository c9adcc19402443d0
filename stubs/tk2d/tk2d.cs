// Stand-in for the 2D Toolkit plug-in (tk2d): sprites and text meshes as their colour and
// settings (nothing is drawn), the sprite animator, and the UI items, scroll areas and scrollbars
// that send their target a message. Written from the game's calls, not the plug-in's code.
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(60, 8);
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Color color2 = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public int frame;
	public bool playing;

	public void SetFrame(int frame) { this.frame = frame; }
	public void Play() { playing = true; }
}

// A press and a release over its collider, seen through the camera that draws its layer.
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	bool pressed;

	bool Over()
	{
		foreach (Camera cam in Camera.allCameras)
		{
			if ((cam.cullingMask & (1 << gameObject.layer)) == 0) continue;
			RaycastHit hit;
			return collider != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 1000) && hit.collider == collider;
		}
		return false;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) pressed = Over();
		else if (Input.GetMouseButtonUp(0) && pressed)
		{
			pressed = false;
			if (Over() && sendMessageTarget != null && SendMessageOnClickMethodName != "")
				sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		}
	}
}

// Value runs 0 to 1; setting it moves the content along the axis, raises OnScroll and sends the
// target its scroll method.
public class tk2dUIScrollableArea : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }

	public Axes scrollAxes = Axes.YAxis;
	public GameObject contentContainer;
	public float ContentLength;
	public float VisibleAreaLength = 10;
	public GameObject sendMessageTarget;
	public string SendMessageOnScrollMethodName = "";
	public event Action<tk2dUIScrollableArea> OnScroll;
	float value;
	Vector3? origin;

	public float Value
	{
		get { return value; }
		set
		{
			SetScrollPercentWithoutEvent(value);
			if (OnScroll != null) OnScroll(this);
			if (sendMessageTarget != null && SendMessageOnScrollMethodName != "") sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this);
		}
	}

	public void SetScrollPercentWithoutEvent(float percent)
	{
		value = Mathf.Clamp(percent, 0, 1);
		float range = ContentLength - VisibleAreaLength;
		if (contentContainer == null || contentContainer == gameObject || (range <= 0 && origin == null)) return;
		if (origin == null) origin = contentContainer.transform.localPosition;
		Vector3 o = origin.Value;
		float d = value * Mathf.Max(range, 0);
		contentContainer.transform.localPosition = scrollAxes == Axes.YAxis ? new Vector3(o.x, o.y + d, o.z) : new Vector3(o.x - d, o.y, o.z);
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnScrollMethodName = "";
	float value;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = Mathf.Clamp(value, 0, 1);
			if (sendMessageTarget != null && SendMessageOnScrollMethodName != "") sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this);
		}
	}
}

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size;

	// The mask's mesh follows size; nothing is drawn here.
	public void Build() { }
}

public class tk2dUILayout : MonoBehaviour
{
	public Vector3 bMin, bMax;

	public Vector3 GetMinBounds() { return bMin; }
	public Vector3 GetMaxBounds() { return bMax; }
}
