// Stand-in for Unity's UI: texts and images only keep what they are given.
namespace UnityEngine.UI;

public class Text : Behaviour
{
	public string text;
}

public class Image : Behaviour
{
	public Color color = new Color(1, 1, 1, 1);
}
