/// <summary>
/// Writes numbers into sprite texts whose font holds only some glyphs.
/// </summary>
public static class FontUtils
{
	/// <summary>
	/// The number's characters that the glyph set holds, in order.
	/// </summary>
	public static void CreateNumbersString(string glyphs, int value, SpriteText text)
	{
		string shown = "";
		foreach(char c in value.ToString())
			if(glyphs.IndexOf(c) >= 0)
				shown += c;
		text.Text = shown;
	}
}
