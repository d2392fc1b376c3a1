// A stand-in for Unity's UI, not Unity itself: the two members that the game's scripts set.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Color color;
	}
}
