// Stand-in for Unity's UI components: a Text holds its string, an Image its colour.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text { get; set; }
}

public class Image : Component
{
    public Color color { get; set; }
}
