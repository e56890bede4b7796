/*
 * Animates one side's table. Init initialises every grid cell and parks the texture at zero width,
 * 600 units off its own side. InitMove slides and widens the texture into place, then lights every
 * cell for 1.5 s. OpenPiece reveals the piece for a given round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ColosseumPlayerTable : MonoBehaviour {
	[SerializeField]private	UITexture				TableTaxture;
	[SerializeField]private Texture[]				TableTextureList;
	public	ColosseumTableGlid[]		glidList;	
	[SerializeField]public	bool					myFlg = true;
	
	// Use this for initialization
	public void Init () {
		for(int i=0;i < glidList.Length; i++) {
			glidList[i].Init();
		}
		TableTaxture.transform.localScale = new Vector3(0,1,1);
		if(myFlg) {
			TableTaxture.transform.localPosition = new Vector3(-600,0,0);
		}
		else {
			TableTaxture.transform.localPosition = new Vector3(+600,0,0);
		}
	}
	public void InitMove() {
		StartCoroutine(_InitMove());
	}
	private System.Collections.IEnumerator _InitMove() {
		iTween.MoveTo(TableTaxture.gameObject, iTween.Hash("x", 0,"y", 0, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(TableTaxture.gameObject, iTween.Hash("x", 1, "time", 0.2f, "islocal", true,"EaseType",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i < glidList.Length; i++) {
			glidList[i].EffectLight.SetActive(true);
		}
		
		yield return new WaitForSeconds(1.5f);
		
		for(int i=0;i < glidList.Length; i++) {
			glidList[i].EffectLight.SetActive(false);
		}
	}
	public void SetTableTexture( int _team ) {
		// Teams beyond the texture list use the Dwarf texture, the same fallback the cut-in uses
		// for frame colors.
		if( TableTextureList.Length <= _team) {
			TableTaxture.mainTexture = TableTextureList[(int)ColosseumPlayerAnime.CharaKind.Dwarf];
			return;
		}
		TableTaxture.mainTexture = TableTextureList[_team];
	}
	
	public void OpenPiece(int round,ColosseumBase.Weapon _weapon) {
		// round indexes glidList directly, so it must be below the list's length.
		glidList[round].OpenPiece(_weapon);
	}
}
