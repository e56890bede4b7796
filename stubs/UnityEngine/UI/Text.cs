// Stand-in for the Unity engine's UI Text (UnityEngine.UI): keeps its text and color.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color { get; set; } = Color.white; }
	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
	}
}
