/*
 * Shows a dialog of event quest pages, one visible at a time, and slides between them. DoInit
 * reads the saved comma-separated kill counts into killList, and OpenPage activates the page at
 * pageNo, passing it its count and index. The arrow handlers move pageNo with wrap-around, open
 * the new page, slide pageObject in from 1200 units to one side over 0.3 seconds, and then call
 * OpenPage to hide the rest. DialogOpen and DialogClose set and fade the backdrop alpha while
 * reward messages are shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CommonLib;
using System;

public class DialogEventPageQuest : DialogBase
{
	[SerializeField]
	private EventQuestPage[] questPage;
	private int pageNo;
	public UISprite sp_fade_back;
	[SerializeField]
	public GameObject pageObject;

	private int[] killList;

	//---------------------------------
	//初期化
	//---------------------------------
	public override void DoInit()
	{
		string s = SaveDataManager.QuestEvent4PointCnt;
		// An empty saved string is treated as five zero counts.
		if (s == string.Empty)
		{
			s = "0,0,0,0,0";
		}
		string[] temp = s.Split(',');

		// Five slots, one per page, so entry i is the count passed to page i; slots not filled
		// from the save stay 0.
		killList = new int[5];
		for (int i = 0; i < temp.Length; i++)
		{
			killList[i] = int.Parse(temp[i]);
		}

		OpenPage();
	}

	public void OpenPage()
	{
		// Only the page at pageNo is opened. The others are deactivated, and checking activeSelf
		// first skips redundant SetActive calls.
		for(int i = 0 ; i < questPage.Length ; i ++ )
		{
			if(i == pageNo)
			{
				questPage[i].gameObject.SetActive(true);
				questPage[i].Open(killList[i],i);
			}
			else
			{
				if(questPage[i].gameObject.activeSelf)
				{
					questPage[i].gameObject.SetActive(false);
				}
			}
		}
	}

	//---------------------------------
	//ダイアログオープン
	//---------------------------------
	public void OnClickOpen()
	{
		DoInit();
	}

	public void OnClickClose()
	{
		Singleton<DialogManager>.Instance.CloseFade();
		act_close();
	}

	//---------------------------------
	//戻る実装
	//---------------------------------
	public override bool DoBack()
	{
		//閉じる
		OnClickClose();
		return true;
	}

	public void RightArrowButtonDown()
	{
		StartCoroutine(_RightArrowButtonDown());
	}

	IEnumerator _RightArrowButtonDown()
	{
		for(int i = 0 ; i < questPage.Length ; i ++)
		{
			if(i == pageNo)
			{
				// The current page is parked 1200 units to the left, and every other page is reset
				// to x 0 at the current page's height.
				questPage[i].transform.localPosition = new Vector3(-1200,questPage[pageNo].transform.localPosition.y,0);
			}
			else
			{
				questPage[i].transform.localPosition = new Vector3(0 , questPage[pageNo].transform.localPosition.y , 0);
			}
		}

		// Wraps forward: with three pages, pageNo 2 becomes 0.
		if(pageNo + 1 >= questPage.Length)
		{
			pageNo = 0;
		}
		else
		{
			pageNo ++;	
		}

		questPage[pageNo].gameObject.SetActive(true);
		questPage[pageNo].Open(killList[pageNo],pageNo);
		questPage[pageNo].SetNextPage();

		// pageObject starts 1200 units to the right and tweens to 0 in 0.3 seconds. The wait below
		// matches that time, so OpenPage hides the old page only after the slide ends.
		pageObject.transform.localPosition = new Vector3(1200 , 0 , 0);
		iTween.MoveTo(pageObject, iTween.Hash("x" , 0 , "time" , 0.3f , "islocal" , true , "EaseType" , iTween.EaseType.easeInOutQuad));

		yield return new WaitForSeconds(0.3f);

		OpenPage();
	}

	public void LeftArrowButtonDown()
	{
		StartCoroutine(_LeftArrowButtonDown());
	}

	IEnumerator _LeftArrowButtonDown()
	{
		for(int i = 0 ; i < questPage.Length ; i ++)
		{
			if(i == pageNo)
			{
				questPage[i].transform.localPosition = new Vector3(1200 , questPage[pageNo].transform.localPosition.y , 0);
			}
			else
			{
				questPage[i].transform.localPosition = new Vector3(0 , questPage[pageNo].transform.localPosition.y , 0);
			}
		}

		// Wraps backward: pageNo 0 becomes the last index.
		if(pageNo - 1 < 0)
		{
			pageNo = questPage.Length - 1;
		}
		else
		{
			pageNo --;	
		}
		
		questPage[pageNo].gameObject.SetActive(true);
		questPage[pageNo].Open(killList[pageNo],pageNo);
		questPage[pageNo].SetNextPage();

		pageObject.transform.localPosition = new Vector3(-1200 , 0 , 0);
		iTween.MoveTo(pageObject, iTween.Hash("x" , 0,"time",0.3f, "islocal" , true, "EaseType", iTween.EaseType.easeInOutQuad));

		yield return new WaitForSeconds(0.3f);

		OpenPage();
	}
	public void DialogOpen()
	{
		sp_fade_back.alpha = WindowDefine.COMMON_OPEN_FADE_ALPHA;
	}

	/// <summary>
	/// Fades the backdrop to the close alpha, and the tween follows Time.timeScale.
	/// </summary>
	public void DialogClose()
	{
		TweenAlpha tw = TweenAlpha.Begin(sp_fade_back.gameObject, WindowDefine.COMMON_OPEN_FADE_SPEED, WindowDefine.COMMON_CLOSE_FADE_ALPHA);
		        tw.ignoreTimeScale = false;
	}

}
