/*
 * Static paths for two data files, built by appending file names to Unity's persistent data
 * directory.
 */
using UnityEngine;

//-----------------------------------------------
// 各種pathをまとめたクラス
//-----------------------------------------------
public class PathTable {
	
	public static string ITEM_DATA = Application.persistentDataPath+"/item_data.dat";
	public static string PLAYER_DATA = Application.persistentDataPath+"/player_data.dat";


}
