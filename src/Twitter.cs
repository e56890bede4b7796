/*
 * Hands the text, URL and image path to a static Post method on an Android Java class. The
 * AndroidJavaClass wrapper is disposed by the using block after every call.
 */
using UnityEngine;

public class Twitter {

	#region static function
	static string MINE_CLASS_NAME = "com.posttwitter.PostTwitter";

	/// <summary>ツイートする</summary>
	public static void Post(string _post_text,string _url,string _img_path)
	{
		_Post( _post_text, _url, _img_path );
	}
	
	/// <summary>ツイートのネイティブ処理</summary>
	static void _Post(string _post_text, string _url, string _img_path)
	{
		using (var obj = new AndroidJavaClass(MINE_CLASS_NAME))
		{
			obj.CallStatic("Post", _post_text,_url,_img_path);
		}
	}
	#endregion //END static function
}
