// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): graphics that
// hold their colour, sprite and text; nothing is drawn. Pointer messages come from Simulation.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		Color graphicColor = Color.white;
		public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		string content = "";
		public virtual string text { get { return content; } set { content = value; } }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
