// Working replacement for the parts of 2D Toolkit (tk2d) the game's scripts call: sprites with
// their fades, animated sprites, text meshes, the camera and the UI controls. Nothing is drawn;
// colours, scales, sprite ids and UI state are kept and changed as the scripts ask.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class tk2dSystem
{
	public static string CurrentPlatform = string.Empty;
}

namespace tk2dRuntime
{
	public class SpriteCollectionSize
	{
		public static SpriteCollectionSize ForTk2dCamera() => new SpriteCollectionSize();
	}
}

public class tk2dSpriteCollectionData : UnityEngine.Object
{
	internal static readonly tk2dSpriteCollectionData Default = new tk2dSpriteCollectionData { name = "Default" };
	readonly Dictionary<string, int> ids = new Dictionary<string, int>();
	public string[] spriteCollectionPlatforms = new string[0];

	/// <summary>A name gets the next free id the first time it is asked for, and keeps it.</summary>
	internal int IdOf(string spriteName)
	{
		if (!ids.TryGetValue(spriteName, out int id)) ids[spriteName] = id = ids.Count;
		return id;
	}
}

/// <summary>A change of a sprite's value towards a target at |speed| per second, after startTime seconds.</summary>
public class SpriteAction
{
	public float startTime;
	internal string kind;
	internal float target, speed, elapsed;
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int spriteId;
	bool useCurve;
	/// <summary>Set to true, it fades the sprite in to alpha 1, easing in and out over a second.</summary>
	public bool useAnimationCurve
	{
		get => useCurve;
		set { useCurve = value; if (value) Act("curve", 1, 1); }
	}
	public tk2dSpriteCollectionData collection = tk2dSpriteCollectionData.Default;
	[NonSerialized] readonly List<SpriteAction> actions = new List<SpriteAction>();

	internal override void OnAttached()
	{
		if (GetComponent<Renderer>() == null) gameObject.AddComponent<MeshRenderer>();
	}

	public int GetSpriteIdByName(string name) => collection.IdOf(name);

	public SpriteAction SetAlpha(float target, float speed) => Act("alpha", target, speed);
	public SpriteAction SetScale(float target, float speed) => Act("scale", target, speed);
	public SpriteAction SetLightness(float target, float speed) => Act("lightness", target, speed);

	SpriteAction Act(string kind, float target, float speed)
	{
		actions.RemoveAll(a => a.kind == kind);
		var action = new SpriteAction { kind = kind, target = target, speed = Math.Abs(speed) };
		actions.Add(action);
		return action;
	}

	static float Towards(float value, float target, float step) =>
		Math.Abs(target - value) <= step ? target : value + Math.Sign(target - value) * step;

	protected virtual void Update()
	{
		foreach (var a in actions.ToList())
		{
			a.elapsed += Time.deltaTime;
			if (a.elapsed < a.startTime) continue;
			float step = a.speed * Time.deltaTime;
			bool done;
			switch (a.kind)
			{
				case "alpha":
					color.a = Towards(color.a, a.target, step);
					done = color.a == a.target;
					break;
				case "scale":
					scale = new Vector3(Math.Sign(scale.x) * Towards(Math.Abs(scale.x), a.target, step), Math.Sign(scale.y) * Towards(Math.Abs(scale.y), a.target, step), scale.z);
					done = Math.Abs(scale.x) == a.target && Math.Abs(scale.y) == a.target;
					break;
				case "curve":
					float t = Math.Min(a.elapsed * a.speed, 1);
					color.a = t * t * (3 - 2 * t);
					done = t == 1;
					break;
				default:
					color = new Color(Towards(color.r, a.target, step), Towards(color.g, a.target, step), Towards(color.b, a.target, step), color.a);
					done = color.r == a.target && color.g == a.target && color.b == a.target;
					break;
			}
			if (done) actions.Remove(a);
		}
	}
}

public class tk2dSprite : tk2dBaseSprite
{
	/// <summary>A new object named "Sprite" whose sprite shows the texture.</summary>
	public static GameObject CreateFromTexture(Texture texture, tk2dRuntime.SpriteCollectionSize size, Rect region, Vector2 anchor)
	{
		// Size, region and anchor are ignored here, and the sprite only gets an id for the
		// texture's name in a new collection of its own. In tk2d, CreateFromTexture builds a
		// sprite collection from that region of the texture, sized by the given
		// SpriteCollectionSize and pivoted at the anchor.
		var go = new GameObject("Sprite");
		var sprite = go.AddComponent<tk2dSprite>();
		sprite.collection = new tk2dSpriteCollectionData { name = texture.name };
		sprite.spriteId = sprite.GetSpriteIdByName(texture.name);
		return go;
	}
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimationFrame { }

/// <summary>No clip data exists, so every clip lasts ClipLength; its event fires halfway through.</summary>
public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);
	const float ClipLength = 0.5f;

	public AnimationCompleteDelegate animationCompleteDelegate;
	public AnimationEventDelegate animationEventDelegate;
	[NonSerialized] tk2dSpriteAnimationClip clip;
	[NonSerialized] readonly List<string> clipNames = new List<string>();
	[NonSerialized] float clipTime;
	[NonSerialized] bool eventFired;

	public void Play(string name)
	{
		if (!clipNames.Contains(name)) clipNames.Add(name);
		clip = new tk2dSpriteAnimationClip { name = name };
		clipTime = 0;
		eventFired = false;
	}

	protected override void Update()
	{
		base.Update();
		if (clip == null) return;
		clipTime += Time.deltaTime;
		if (!eventFired && clipTime >= ClipLength / 2)
		{
			eventFired = true;
			animationEventDelegate?.Invoke(this, clip, new tk2dSpriteAnimationFrame(), 0);
		}
		if (clipTime >= ClipLength)
		{
			int id = clipNames.IndexOf(clip.name);
			clip = null;
			animationCompleteDelegate?.Invoke(this, id);
		}
	}
}

public class tk2dFontData : UnityEngine.Object { }

public class tk2dFont : MonoBehaviour
{
	public tk2dFontData data;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public tk2dFontData font = new tk2dFontData { name = "Default" };
	public float LineSpacing;

	internal override void OnAttached()
	{
		if (GetComponent<Renderer>() == null) gameObject.AddComponent<MeshRenderer>();
	}

	/// <summary>
	/// Does nothing here, since nothing is drawn. In tk2d, a change to the text or its settings
	/// shows only after Commit rebuilds the mesh.
	/// </summary>
	public void Commit() { }
}

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera inst;
	public Camera mainCamera => GetComponent<Camera>();
	void Awake() => inst = this;
}

public class tk2dUIManager : MonoBehaviour
{
	public static tk2dUIManager Instance;
	public Camera UICamera;
	void Awake() => Instance = this;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	internal void Click() => OnClick?.Invoke();
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public event Action<tk2dUIToggleButton> OnToggle;
	bool isOn;
	[NonSerialized] internal tk2dUIToggleButtonGroup group;

	/// <summary>A change raises OnToggle.</summary>
	public bool IsOn
	{
		get => isOn;
		set
		{
			if (isOn == value) return;
			isOn = value;
			OnToggle?.Invoke(this);
		}
	}

	internal void SetSilently(bool value) => isOn = value;

	internal void Click()
	{
		if (group != null) group.Select(this);
		else IsOn = !IsOn;
	}
}

/// <summary>Only the selected member is on; a click on a member selects it.</summary>
public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
	int selectedIndex;

	public tk2dUIToggleButton[] ToggleBtns => toggleBtns;
	public int SelectedIndex { get => selectedIndex; set => selectedIndex = value; }
	public tk2dUIToggleButton SelectedToggleButton => selectedIndex >= 0 && selectedIndex < toggleBtns.Length ? toggleBtns[selectedIndex] : null;

	public void AddNewToggleButtons(tk2dUIToggleButton[] buttons)
	{
		toggleBtns = toggleBtns.Concat(buttons).ToArray();
		foreach (var b in buttons) b.group = this;
	}

	/// <summary>Turns the selected member on and the others off, raising no events.</summary>
	public void Setup()
	{
		for (int i = 0; i < toggleBtns.Length; i++) toggleBtns[i].SetSilently(i == selectedIndex);
	}

	internal void Select(tk2dUIToggleButton button)
	{
		selectedIndex = Array.IndexOf(toggleBtns, button);
		foreach (var b in toggleBtns.Where(b => b != button)) b.SetSilently(false);
		if (button.IsOn) button.SetSilently(false);
		button.IsOn = true;
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	public event Action<tk2dUITextInput> OnTextChange;
	public string Text = string.Empty;
	public void InputSelected() { }

	internal void Type(string text)
	{
		Text = text;
		OnTextChange?.Invoke(this);
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public event Action<tk2dUIScrollbar> OnScroll;
	float value;

	/// <summary>Setting the value, as a drag does, raises OnScroll.</summary>
	public float Value
	{
		get => value;
		set
		{
			this.value = Mathf.Clamp01(value);
			OnScroll?.Invoke(this);
		}
	}

	public void SetScrollPercentWithoutEvent(float percent) => value = Mathf.Clamp01(percent);
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength;
	public tk2dUIScrollbar scrollBar;
}
