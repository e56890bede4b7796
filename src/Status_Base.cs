/*
 * Holds the build version string and the seven stat fields that Status_Player sets; the Type enum
 * indexes these stats.
 */
using UnityEngine;

public static class BuildSetting
{
	public static string version = "1.6.0";
}

[System.Serializable]
public class Status_Base
{
	[System.Serializable]
	public enum Type
	{
		None = -1,
		Hp,
		Mp,
		Atk,
		Def,
		Mat,
		Mdf,
		Spd,
		/// <summary>
		/// _Max equals the number of stat types, 7, and is used as an array length.
		/// </summary>
		_Max
	};

	public int hp;
	public int mp;
	public int atk;
	public int def;
	public int mat;
	public int mdf;
	public int spd;
}
