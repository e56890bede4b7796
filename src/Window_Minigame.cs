/*
 * A dialog that scales its root up from 0.01 and sets its backdrop alpha on Open. Close shrinks it
 * to zero, fades the backdrop, and destroys the dialog's GameObject after the same animation time.
 * It also holds one NiftyNetwork.ReturnData value for callers to set and read.
 */
using UnityEngine;

public class Window_Minigame : MonoBehaviour
{
		public UISprite	sp_fade_back = null;

		public GameObject root = null;

		private NiftyNetwork.ReturnData dayData;
	
		public void Open()
		{
				sp_fade_back.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;

				this.root.transform.SetLocalScale( new Vector3( 0.01f, 0.01f, 0.0f));
				iTween.ScaleTo( this.root, iTween.Hash(
						"x", 1.0f,
						"y", 1.0f,
						"time", WindowDefine.COMMON_DIALOG_SPPED,
						"easetype", iTween.EaseType.easeOutExpo
						));
		}
	
		public void Close()
		{
				iTween.ScaleTo( this.root, iTween.Hash(
						"x", 0.0f,
						"y", 0.0f,
						"time", WindowDefine.COMMON_DIALOG_SPPED,
						"easetype", iTween.EaseType.easeInExpo
						));

				// Fade
				TweenAlpha ta = TweenAlpha.Begin( sp_fade_back.gameObject, WindowDefine.COMMON_DIALOG_SPPED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
				ta.ignoreTimeScale = false;
		
        // 実際にダイアログが消えるのは演出の後。
        TaskManager.WaitAfterExec( WindowDefine.COMMON_DIALOG_SPPED, () => {
				// 閉じる
				GameObject.Destroy( this.gameObject);
		});
	}


        /// <summary>
        /// Stored as given; GetDayData returns the last value set, or the field's default before
        /// any call.
        /// </summary>
        public void SetDayData(NiftyNetwork.ReturnData _dayData){
                this.dayData = _dayData;
        }

        public NiftyNetwork.ReturnData GetDayData(){
                return dayData;
        }
}
