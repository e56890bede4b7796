/*
 * Runs the assignable act callback on OnClick; a null act does nothing.
 */
using UnityEngine;

public class ColMessage : MonoBehaviour {

	void OnClick(){
		if(act != null){
			act();
		}
	}

	//表示設定と処理設定をかねる
	public System.Action act;
}
