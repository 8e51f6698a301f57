// Stand-in for Unity's uGUI (UnityEngine.UI) and UnityEngine.EventSystems: plain holders; the UI raycast finds nothing.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public void SetNativeSize() { }
	}
	public class Selectable : UIBehaviour { public bool interactable = true; }
	public class Button : Selectable { }
	public class Toggle : Selectable { public bool isOn; }
	public class InputField : Selectable { public string text = ""; }
	public class ScrollRect : UIBehaviour { public RectTransform content; }
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		/// <summary>The scene's EventSystem (set when it is enabled).</summary>
		public static EventSystem current { get; set; }
		void OnEnable() { current = this; }
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { }
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position;
	}

	public struct RaycastResult { public GameObject gameObject; }
}
