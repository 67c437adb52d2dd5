// Stand-in for the Unity engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems),
// the ad service (UnityEngine.Advertisements: no ad platform here, so it reports itself
// unsupported), the analytics service (UnityEngine.Analytics: an event prints a line and goes
// nowhere) and the standard render effects (UnityStandardAssets.ImageEffects: behaviours that draw
// nothing). Only the members that src/ calls. A button is clicked by the host through Engine.Click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems {
	public class BaseEventData {
	}
	public class PointerEventData : BaseEventData {
	}
	public class BaseInputModule : MonoBehaviour {
	}
	public class StandaloneInputModule : BaseInputModule {
	}
	public class TouchInputModule : BaseInputModule {
	}
}

namespace UnityEngine.UI {
	using UnityEngine.EventSystems;

	public class Text : MonoBehaviour {
		public string text = "";
		public Color color = Color.white;
	}
	public class RawImage : MonoBehaviour {
	}
	public class GraphicRaycaster : MonoBehaviour {
	}

	public class Button : MonoBehaviour {
		public class ButtonClickedEvent {
			readonly List<Action> listeners = new List<Action>();
			public void AddListener(Action listener) {
				listeners.Add(listener);
			}
			public void Invoke() {
				listeners.ToList().ForEach(l => l());
			}
		}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData) {
			onClick.Invoke();
		}
		public virtual void OnPointerEnter(PointerEventData eventData) {
		}
		public virtual void OnPointerExit(PointerEventData eventData) {
		}
		public virtual void OnDeselect(BaseEventData eventData) {
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported { get { return false; } }
		public static void Initialize(string gameId) {
		}
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string eventName, IDictionary<string, object> eventData) {
			Debug.Log("analytics: " + eventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
		}
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour {
	}
	public class BloomAndFlares : UnityEngine.MonoBehaviour {
	}
}
