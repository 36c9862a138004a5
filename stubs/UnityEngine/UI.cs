// Stand-in for the game engine's UI (UnityEngine.UI): a slider's value and a label's text.
namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float value;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

// Stand-in for the engine's social platforms namespace: src/UIClass.cs names it and uses nothing
// from it.
namespace UnityEngine.SocialPlatforms
{
}
