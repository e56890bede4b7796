/*
 * Runs a twelve-card pairs-matching minigame. Start spawns and shuffles the cards, then deals them
 * one at a time onto one of three anchor layouts chosen at random. SetStopCard counts the cards
 * that have landed; after the last one, a start label tweens in and out, and StartTextTweenEnd
 * then enables input. TouchCheck and CheckCard take the picks: the second pick moves to Judge and
 * starts a correct or a mistake coroutine, and both of those end in CheckResult. Running out of
 * misses or matching every card leads to ResultDirection, which opens the clear dialog with the
 * turn count, while a sprite hops once per match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CommonLib;

public class MiniGameMain : MonoBehaviour
{
	//定数
	private const int REST_NUM = 3;
	/// <summary>
	/// Cards are paired by consecutive index, so this must stay even; the arrays below are sized 12
	/// literally and must match it.
	/// </summary>
	private const int CARD_NUM = 12;
	private const float START_WAIT = 1.0f;

	//予め用意したプレハブと紐ズケ
	public Concentration card_pref;
	public Window_Minigame minigame_main_window;
	public Window_Minigame help_dialog;
	public GameObject card_stack;
	public GameObject clearDialog;
	public GameObject label_start_text;
	public UILabel label_rest_num;
	public UISprite munirinSprite;

	public enum State{StartWait, Turn_Wait,Turn,Judge,GameOver};
    public State nowState;

	//カードの配置マス
	public GameObject[] card_position_anchor = new GameObject[12];
    public GameObject[] card_position_anchor_2 = new GameObject[12];
    public GameObject[] card_position_anchor_3 = new GameObject[12];
	//カード配列
	private Concentration[] main_card = new Concentration[12];

	//判定用
	private int selectId_1 = -1;
	/// <summary>
	/// Index into main_card of the second pick; -1 means no pick, and both ids go back to -1 after
	/// each judgement that does not end the game.
	/// </summary>
	private int selectId_2 = -1;

    private bool isMuniJump = false;
    
    //動いているカードの枚数
	private int move_end_num = 0;

	/// <summary>
	/// Counts touches since the last reset; at two, every card button is disabled until the
	/// judgement finishes.
	/// </summary>
	private int selectCardCnt = 0;

	//残り回数
	private int rest_num = 0;
	//ターン数
	private int turn_num = 0;
    //何回ムニリンジャンプするか
    private int muniJumpNum = 0;

	void Start () {
		//残り回数を設値
		rest_num = REST_NUM;
		RestNumTextSet ();

		//カードを配置
		int[] sortArray = new int[CARD_NUM];
		int[] viewArray = new int[6];
		int n =0;
		int i =0;

		for(int k=0; k < CARD_NUM; k++){
			//カードの生成
			main_card [k] = (Concentration)Instantiate(card_pref, card_stack.transform.position, Quaternion.identity);
			//ミニゲームメインのセット
			main_card[k].SetConcentrationMain(this);
			//カードの親を自分に設定
			main_card[k].transform.SetParent(this.gameObject.transform);
			//scaleを1に設定
			main_card[k].transform.localScale = Vector3.one;
			sortArray[k] = -1;
		}

		//0-5のランダム配列を作る
		for(n=0; n<viewArray.Length; n++){
			viewArray[n] = -1;
		}
		for(n=0; n<6; n++){
			i = Random.Range(0,6);
			while(viewArray[i] != -1){
				i ++;
				if(i >= 6) { i = 0; }
			}
			viewArray[i] = n;
		}

		//0-11のランダム配列を作る
		for(n=0; n<CARD_NUM; n++){
			// Random start with linear probing: if slot i is taken, step forward and wrap to 0
			// until a free slot is found. Each n is placed once, so sortArray ends as a
			// permutation of 0..11, and the loop always finds a free slot because fewer than 12
			// are filled.
			i = Random.Range(0, CARD_NUM);
			while(sortArray[i] != -1 ){
				i++;
				if(i >= CARD_NUM) { i = 0;}
			}
			sortArray[i] = n;

		}

		//カード配列を生成(ランダムに配置するのでnot　ランダム)
		for(n=0; n<CARD_NUM; n+=2){
			//ペア同士は同じＩＤに
			main_card[n].pairId = n;
			// Cards 2k and 2k+1 share pairId 2k and card_no k; for example, cards 4 and 5 get
			// pairId 4 and card_no 2.
			main_card[n+1].pairId = n;
			//stageの番号をセット
			main_card[n].card_no = n/2;
			main_card[n+1].card_no = n/2;
			//表示する絵を設定
			main_card[n].ChangeCard_Tails();
			main_card[n+1].ChangeCard_Tails();
		}
		Concentration[] localArray = new Concentration[CARD_NUM];

		//カードの入れ替え
		for(i=0; i<CARD_NUM; i++){
			localArray[i] = main_card[i];
		}

		n = 0;
        // One of the three anchor sets is picked for the whole deal.
        int ran = UnityEngine.Random.Range(0, 3);

        for (i=0; i<CARD_NUM; i++){
			n++;
			// This applies the permutation, and card_id records the card's new index, which
			// CheckCard later uses to index main_card. Because n is incremented first, the drawing
			// order is 2i+1: 1, 3, 5 and so on.
			main_card[i] = localArray[sortArray[i]];
			main_card[i].card_id = i;
			main_card[i].SetDrawingOrder(i+n);

            // i is declared outside the loop, so a closure capturing it would see 12 when it runs;
            // j gives each callback its own index.
            int j = i;
            
			// Deals are staggered: card 0 starts at 1.0 s and card 11 at 3.2 s.
			StartCoroutine(CommonLib.Method.WaitAfterExec(0.2f * j + 1.0f, () => {
                CommonLib.Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Miss);
                switch (ran) {
		                case 0:	
			                main_card[j].StartDistribute (card_position_anchor[j].transform.position);
			                break;
                        case 1:
                            main_card[j].StartDistribute(card_position_anchor_2[j].transform.position);
                            break;
                        case 2:
                            main_card[j].StartDistribute(card_position_anchor_3[j].transform.position);
                            break;
                    }
			}));
		}
	}

	/// <summary>
	/// Sets the stop card.
	/// </summary>
	public void SetStopCard(){
		move_end_num++;
		// The start label tweens only on exactly the twelfth landing; its oncomplete chains
		// StartTextEnd on this object.
		if (move_end_num == CARD_NUM) {
			iTween.ScaleTo (label_start_text.gameObject, iTween.Hash ("x", 1.44f, "y", 1.44f, "easetype", iTween.EaseType.easeOutElastic, "time", 0.6f, "oncomplete", "StartTextEnd", "oncompletetarget", this.gameObject));
		}
	}

	/// <summary>
	/// Starts the text end.
	/// </summary>
	void StartTextEnd(){
		// After a 0.6 s pause, this shrinks the label to zero, then StartTextTweenEnd runs.
		iTween.ScaleTo (label_start_text.gameObject, iTween.Hash ("delay", 0.6f, "x", 0.0f, "y", 0.0f, "easetype", iTween.EaseType.easeInBack, "time", 0.5f, "oncomplete", "StartTextTweenEnd", "oncompletetarget", this.gameObject));

	}

	/// <summary>
	/// Starts the text tween end.
	/// </summary>
	void StartTextTweenEnd(){
		// This is the only place where play first becomes possible: the state reaches Turn_Wait
		// and all buttons are enabled.
		this.nowState = State.Turn_Wait;
		for(int i=0; i<main_card.Length; i++){
			main_card[i].SetButtonEnabled(true);
		}
	}
    

	public void TouchCheck(){
		selectCardCnt ++;

		if (selectCardCnt >= 2) {
			for (int i = 0; i < main_card.Length; i++) {
				main_card[i].SetButtonEnabled(false);
			}
		}
	}


	/// <summary>
	/// Checks the card.
	/// 戻すタイミングを変える場合は
	/// StopBefore
	/// MoveEnd
	/// TouchEndを調整
	/// </summary>
	/// <param name="_selectId">Select identifier.</param>
	public void CheckCard(int _selectId){

        CommonLib.Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Dash);
		// The first pick is only stored; the second sets Judge and compares pairIds. selectId_2 is
		// set first because both coroutines read it.
		if (this.selectId_1 == -1) { 
			//カードをめくる
			this.selectId_1 = _selectId;
		} else {
			this.nowState = State.Judge;
			this.selectId_2 = _selectId;
			if(main_card[this.selectId_1].pairId == main_card[_selectId].pairId) {
				//正解
				StartCoroutine(this.CorrectDirection());
			} else {
				//不正解
				StartCoroutine(this.MisstakeDirection());
			}
		}
	}

	/// <summary>
	/// Corrects the direction.
	/// </summary>
	/// <returns>The direction.</returns>
	IEnumerator CorrectDirection(){
        // turn_num counts only successful matches and is the number shown in the clear dialog.
        turn_num++;

		main_card[selectId_1].isCheck = true;
		main_card[selectId_2].isCheck = true;
  
        // If a jump loop is already running, MunirinMoveStart exits at once and the running loop
        // consumes this extra count.
        muniJumpNum++;
        StartCoroutine(MunirinMoveStart());

		yield return new WaitForSeconds (0.2f);
		CommonLib.Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.Correct);
		
		StartCoroutine (main_card [selectId_1].PairCorrectDirection ());
		StartCoroutine (main_card [selectId_2].PairCorrectDirection ());
	
		// CheckResult returns true when the game ends, and then input stays disabled; otherwise
		// buttons come back at once, but Turn_Wait returns only after 0.5 s.
		if (!this.CheckResult ()) {
			for (int i=0; i<this.main_card.Length; i++) {
				this.main_card [i].SetButtonEnabled (true);
			}
			this.selectId_1 = -1;
			this.selectId_2 = -1;
			this.selectCardCnt = 0;
			yield return new WaitForSeconds (0.5f);
			this.nowState = State.Turn_Wait;
		}
	}

	/// <summary>
	/// Misses the take direction.
	/// </summary>
	/// <returns>The take direction.</returns>
	IEnumerator MisstakeDirection(){
		// Timing: a 0.2 s pause, a shake, another 0.2 s, the flip back, then 0.5 s before a miss
		// is charged.
		yield return new WaitForSeconds (0.2f);
        CommonLib.Singleton<AudioManager>.Instance.PlaySe(AudioManager.SE.NotCorrect);
		iTween.ShakeRotation(main_card[this.selectId_1].gameObject, new Vector3(0.0f, 0.0f, 10.0f), 0.8f);
		iTween.ShakeRotation(main_card[this.selectId_2].gameObject, new Vector3(0.0f, 0.0f, 10.0f), 0.8f);
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (main_card [this.selectId_1].TurnCard (false));
		StartCoroutine (main_card [this.selectId_2].TurnCard (false));
		yield return new WaitForSeconds (0.5f);
		// When this reaches 0, CheckResult takes the losing path.
		this.rest_num --;
		RestNumTextSet ();
		if (!this.CheckResult ()) {
			for(int i=0; i<this.main_card.Length; i++){
				this.main_card[i].SetButtonEnabled(true);	
			}
			this.nowState = State.Turn_Wait;
			this.selectId_1 = -1;
			this.selectId_2 = -1;
			this.selectCardCnt = 0;
		}
	}

	/// <summary>
	/// Rests the number text set.
	/// </summary>
	void RestNumTextSet(){
		// Resetting the scale to zero and tweening it to one pops the new number in.
		label_rest_num.transform.localScale = Vector3.zero;
		label_rest_num.text = this.rest_num.ToString();
		iTween.ScaleTo (label_rest_num.gameObject, Vector3.one, 0.5f);
	}

	/// <summary>
	/// Checks the result.
	/// 結果の判定
	/// </summary>
	/// <returns><c>true</c>, if result was checked, <c>false</c> otherwise.</returns>
	bool CheckResult(){

		// Misses are checked before completion; on a loss, every button is disabled before the
		// result plays.
		if (this.rest_num <= 0) {
			for (int i=0; i<this.main_card.Length; i++) {
				this.main_card [i].SetButtonEnabled (false);
			}
			StartCoroutine (ResultDirection (false));
			return true;
		}
		int checkCardCnt = 0;
		for (int i = 0; i<this.main_card.Length; i++) {
			if (this.main_card [i].isCheck) {
				checkCardCnt ++;
			}
		}
		// The game is won when every card is marked isCheck, that is, 12 of 12.
		if (checkCardCnt >= this.main_card.Length) {
			StartCoroutine(ResultDirection(true));
			return true;
		}
		return false;
	}



	/// <summary>
	/// Results the direction.
	/// </summary>
	/// <returns>The direction.</returns>
	/// <param name="_isClear">If set to <c>true</c> _is clear.</param>
	IEnumerator ResultDirection(bool _isClear){
        // These five extra hops play only if the jump loop is still running, because this
        // coroutine does not start it.
        muniJumpNum = muniJumpNum + 5;

		yield return new WaitForSeconds (1.0f);
		// On a loss, TurnCard(false) runs on each unmatched card, as for a miss, followed by a 1.5
		// s hold.
		if (!_isClear) {
			for (int i=0; i<this.main_card.Length; i++) {
				if(!this.main_card[i].isCheck){
					StartCoroutine(main_card[i].TurnCard(false));
				}
			}
			yield return new WaitForSeconds(1.5f);
		} else {			
			// On a win, card rotations start 0.1 s apart, so the twelfth begins about 1.2 s after
			// the first; then there is a 3.5 s hold.
			for (int i=0; i<this.main_card.Length; i++) {
				yield return new WaitForSeconds(0.1f);
				StartCoroutine(this.main_card[i].RotateCard(8));
			}
			yield return new WaitForSeconds(3.5f);
		}

		GameObject dialog = (GameObject)Instantiate (clearDialog, Vector3.zero, Quaternion.identity);
		dialog.transform.SetParent (this.gameObject.transform);
		dialog.transform.localScale = Vector3.one;
		Window_Minigame dialog_window = dialog.GetComponent<Window_Minigame> ();
		// The dialog receives the match count and the main window reference.
		dialog_window.gameObject.GetComponent<ClearDialog> ().SetTurnNum (this.turn_num);
		dialog_window.gameObject.GetComponent<ClearDialog> ().window = this.minigame_main_window;
		dialog_window.Open ();


	}

	/// <summary>
	/// Opens the help dialog.
	/// </summary>
	public void OpenHelpDialog(){
		// Help opens only while waiting for a pick, never during dealing, judging or the result.
		if (this.nowState != State.Turn_Wait) {
			return;
		}
		Window_Minigame instance =  (Window_Minigame)Instantiate (help_dialog, new Vector3(0.0f,0.0f,-2.0f), Quaternion.identity);
		instance.Open ();
		instance.transform.SetParent (this.gameObject.transform);
		instance.transform.localScale = Vector3.one;
		instance.transform.localPosition = Vector3.zero;
	}

    //--------jump-----munirin------------
    public IEnumerator MunirinMoveStart()
    {
        // The flag keeps a second loop from tweening the same sprite; additional hops are taken
        // from muniJumpNum instead.
        if (isMuniJump) yield break;

        isMuniJump = true;
        while (muniJumpNum > 0)
        {
            muniJumpNum--;

            // Each hop moves the sprite up to local y -700 and back down to -796, then squashes it
            // to 0.8 height and restores it, taking 1.0 s per hop.
            iTween.MoveTo(munirinSprite.gameObject, iTween.Hash("y", -700f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutQuad));
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(munirinSprite.gameObject, iTween.Hash("y", -796f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInQuad));
            yield return new WaitForSeconds(0.3f);
            iTween.ScaleTo(munirinSprite.gameObject, new Vector3(1f, 0.8f, 1f), 0.2f);
            yield return new WaitForSeconds(0.2f);
            iTween.ScaleTo(munirinSprite.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
            yield return new WaitForSeconds(0.2f);
        }

        isMuniJump = false;
    }

    //----------------------------------------

}
