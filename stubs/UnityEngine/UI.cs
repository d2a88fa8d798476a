// Stand-in for the Unity engine's UI (not the engine itself): widgets hold their values and draw
// nothing; the start prints them.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>The screen point relative to the rectangle's pivot (its position on the screen).</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
		public void SetNativeSize() { }
	}

	public class Selectable : Behaviour { public bool interactable = true; }
	public class Button : Selectable { }
	public class InputField : Selectable { public string text = ""; }
	public class Slider : Selectable { public float value; }
	public class Scrollbar : Selectable { public float value; }

	/// <summary>Finds no widget under a point: nothing is drawn, so taps reach the scripts directly.</summary>
	public class GraphicRaycaster : Behaviour
	{
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class EventSystem : Behaviour { }

	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult { public GameObject gameObject; }
}
