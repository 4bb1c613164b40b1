// Stand-in for Unity's UI components: they hold their state, and nothing is drawn. The host's show
// prints what a player would see of them, and its tap presses a Button.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		/// <summary>Whether a touch stops at this graphic; when false, it reaches nothing here.</summary>
		public bool raycastTarget = true;

		[SerializeField]
		private Color m_Color = Color.white;

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public class Image : Graphic
	{
		[SerializeField]
		private Sprite m_Sprite;

		[SerializeField]
		private float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		/// <summary>The shown part of a filled image, kept between 0 and 1.</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	/// <summary>A shadow of its graphic, in its colour, offset by its distance.</summary>
	public class Shadow : MonoBehaviour
	{
		[SerializeField]
		private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

		[SerializeField]
		private Vector2 m_EffectDistance = new Vector2(1f, -1f);

		public Color effectColor
		{
			get { return m_EffectColor; }
			set { m_EffectColor = value; }
		}

		public Vector2 effectDistance
		{
			get { return m_EffectDistance; }
			set { m_EffectDistance = value; }
		}
	}

	/// <summary>An outline around its graphic: the shadow on every side.</summary>
	public class Outline : Shadow
	{
	}

	public class RawImage : Graphic
	{
		[SerializeField]
		private Texture m_Texture;

		public Texture texture
		{
			get { return m_Texture; }
			set { m_Texture = value; }
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		public bool IsInteractable()
		{
			return interactable;
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField]
		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}
	}

	public class Slider : Selectable
	{
		[SerializeField]
		private float m_MinValue;

		[SerializeField]
		private float m_MaxValue = 1f;

		[SerializeField]
		private float m_Value;

		/// <summary>Kept between minValue and maxValue.</summary>
		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
		}

		/// <summary>Setting it clamps the value again, as in Unity.</summary>
		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				m_MaxValue = value;
				this.value = m_Value;
			}
		}
	}

	/// <summary>A scroll view: scrolling it moves its position and raises onValueChanged with it.</summary>
	public class ScrollRect : MonoBehaviour
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField]
		private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

		public ScrollRectEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		/// <summary>From 0 at the bottom to 1 at the top, where it starts; a change raises onValueChanged.</summary>
		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set
			{
				if (value != m_NormalizedPosition.y)
				{
					m_NormalizedPosition.y = value;
					m_OnValueChanged.Invoke(m_NormalizedPosition);
				}
			}
		}
	}

	public class ContentSizeFitter : MonoBehaviour
	{
	}

	public class HorizontalLayoutGroup : MonoBehaviour
	{
	}

	public class VerticalLayoutGroup : MonoBehaviour
	{
	}

	public class ToggleGroup : MonoBehaviour
	{
	}
}
