// Stand-in for Unity's UI (UnityEngine.UI, CanvasGroup, Canvas) and its event system's drag and
// pointer handlers, with the members src/ uses. Nothing is drawn: the host's `show` reads them.
namespace UnityEngine {
	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool blocksRaycasts = true;
		public bool interactable = true;
	}

	public class RectOffset {
		public int left;
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		public RectTransform rectTransform => (RectTransform)transform;
		public void SetNativeSize() {
		}
	}

	public class Text : Behaviour {
		public string text = "";
		public float lineSpacing = 1;
	}

	public class Button : Behaviour {
	}

	public class GraphicRaycaster : Behaviour {
	}

	public class HorizontalLayoutGroup : Behaviour {
		public RectOffset padding = new RectOffset();
		public float spacing;
	}

	public class LayoutElement : Behaviour {
		public float minWidth;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IBeginDragHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag(PointerEventData eventData);
	}
}
