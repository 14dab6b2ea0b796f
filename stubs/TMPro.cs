// Stand-in for TextMeshPro (TMPro): text components that keep their text and colour (colour comes from the engine's Graphic).
namespace TMPro
{
	public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
	{
		string m_Text = "";

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class TextMeshPro : TMP_Text { }
}
