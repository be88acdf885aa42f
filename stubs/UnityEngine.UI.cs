// Stand-in for Unity's UI: components that hold what a user would see, drawn nowhere.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
	}

	public class Button : Component {
		public bool interactable = true;
	}

	public class Slider : Component {
		public float value;
	}
}
