// Stand-in for the engine's UI components that the game's scripts use: Text, Image, Button, Slider
// and Dropdown, each holding the state a player would see.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Dropdown : Behaviour
	{
		public int value;
	}
}
