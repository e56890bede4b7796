/*
 * Singleton that asks the font to prepare the characters in text at the chosen size and style;
 * Refresh does nothing when no font is set.
 */
using UnityEngine;
using CommonLib;
/// <summary>
/// Request chars.
/// 動的にroad charactersを呼び出す処理追加
/// </summary>
public class RequestChars : Singleton<RequestChars>
{
	
	public Font font;
	public FontStyle style = FontStyle.Normal;
	
	public string text = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
	public int size = 18;
	
	public void Refresh()
	{
		if (font != null)
		{
			font.RequestCharactersInTexture(text, size, style);
		}
	}

}
