using UnityEngine;
using System;
using System.Collections.Generic;

namespace CommonLib
{
	/// <summary>
	/// The game's own update loop. Tasks are initialised when they are added and then updated once
	/// a frame in the order they were added; a task whose GameObject is inactive is skipped and a
	/// destroyed one is dropped from the list.
	/// </summary>
	public class TaskManager : Singleton<TaskManager>
	{
		/// <summary>登録されているタスク（登録順）</summary>
		private List<BaseTask> list_task = new List<BaseTask>();

		/// <summary>
		/// タスクを登録する
		/// DoInit runs at once, so a task added during the boot is ready for the tasks added after
		/// it; a task already in the list is not added or initialised again.
		/// </summary>
		public static void Add(BaseTask _task)
		{
			if (_task == null || Instance.list_task.Contains(_task))
			{
				return;
			}

			_task.DoInit();
			instance.list_task.Add(_task);
		}

		/// <summary>
		/// 指定秒数後に処理を実行する
		/// </summary>
		public static void WaitAfterExec(float _time, Action _act)
		{
			Instance.StartCoroutine(Method.WaitAfterExec(_time, _act));
		}

		/// <summary>
		/// 戻るキーの処理
		/// The active tasks are asked in the order they were added, so the managers (the dialogs
		/// among them) come before the screens; the first one that handles it stops the search.
		/// </summary>
		public override bool DoBack()
		{
			for (int i = 0; i < list_task.Count; i++)
			{
				BaseTask task = list_task[i];
				if (task == null || !task.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (task.DoBack())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 更新
		/// Tasks added during a DoUpdate are updated in the same frame, after the others.
		/// </summary>
		void Update()
		{
			for (int i = 0; i < list_task.Count; i++)
			{
				BaseTask task = list_task[i];
				if (task == null || !task.gameObject.activeInHierarchy)
				{
					continue;
				}
				task.DoUpdate();
			}

			// 破棄されたタスクを外す
			list_task.RemoveAll(task => task == null);
		}
	}
}
