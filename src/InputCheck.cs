using System.Text;

/// <summary>
/// Cleans what the player types into a name field.
/// </summary>
public static class InputCheck
{
	/// <summary>
	/// 名前に使えない文字
	/// The separators of the data sent to the server (',' '/' ':'), NGUI's colour tags ('[' ']'),
	/// the text tokens of StringTable ('<' '>') and quotes and backslashes.
	/// </summary>
	private static readonly string DEL_CHARS = ",/:[]<>\"'\\";

	/// <summary>
	/// 使えない文字を取り除く
	/// Control characters (line breaks, tabs) and characters outside the basic plane (emoji, which
	/// the fonts cannot draw) go as well; everything else is kept in order.
	/// </summary>
	public static string DelWord(string _text)
	{
		if (string.IsNullOrEmpty(_text))
		{
			return _text;
		}

		StringBuilder sb = new StringBuilder(_text.Length);
		foreach (char c in _text)
		{
			if (char.IsControl(c) || char.IsSurrogate(c) || DEL_CHARS.IndexOf(c) >= 0)
			{
				continue;
			}
			sb.Append(c);
		}
		return sb.ToString();
	}
}
