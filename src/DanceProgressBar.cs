/*
 * Fills a row of progress sprites one after another when the scene manager raises its ProgressTime
 * event. Start subscribes to that event and collects the sprites under "Fore". BeginShowDanceTime
 * lays out the bar and chains one fill tween per sprite. PauseBar freezes or resumes both the
 * pending schedules and the running tweens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 进度条容器，只设置UI控件
/// 查找场景管理器SceneManual_
/// </summary>
public class DanceProgressBar : MonoBehaviour 
{
	protected SceneManual_ sceneManual;
	protected GameObject fore;
	/// <summary>
	/// Holds the sprites in Fore's child order; the dictionary keys passed to BeginShowDanceTime
	/// index straight into this list.
	/// </summary>
	protected List<UISprite> progressList = new List<UISprite> ();

	void Start()
	{
		GameObject pBase = GameObject.Find ("PBase");
		sceneManual = WJUtils.FindComponent<SceneManual_> (pBase, "SceneManual");
		sceneManual.ProgressTime += BeginShowDanceTime;

		fore = WJUtils.FindGameObjectByNameInAllChildren (gameObject, "Fore");
		for (int i = 0; i < fore.transform.childCount; i++) 
		{
			progressList.Add (fore.transform.GetChild(i).GetComponent<UISprite> ());
		}
	}

	/// <summary>
	/// 开始播放进度条动画
	/// </summary>
	/// <param name="dic"></param>
	protected void BeginShowDanceTime (Dictionary<int,float> dic)
	{
		ControlShow (dic.Keys.Count);
		Schedule.scheduleOnce (this.gameObject, delegate {
			// count is the running start delay: durations {0:2, 1:3, 2:1.5} start fills at 0, 2
			// and 5 seconds after the half-second wait, in dictionary enumeration order.
			float count = 0;
			foreach (var key in dic.Keys) {
				CreateSchedule(progressList[key],dic[key],count);
				count+=dic[key];
			}
		}, 0.5f);
	}

	protected void CreateSchedule (UISprite target,float time,float deleyTime)
	{
		Schedule.scheduleOnce (this.gameObject, delegate {
			// The sprite is the tween id, which is how PauseBar finds this tween again.
			DOTween.To(()=>target.fillAmount,(a)=>target.fillAmount=a, 1f, time).SetId(target);
		}, deleyTime);
	}

	/// <summary>
	/// 控制界面的显示
	/// </summary>
	/// <param name="num">Number.</param>
	protected void ControlShow (int num)
	{
		// Only exactly four segments changes the layout: slots from index 4 and backgrounds "Bg
		// (4)" to "Bg (7)" are hidden, and the bar moves to a fixed position.
		if (num == 4) 
		{
			for (int i = 4; i < fore.transform.childCount ;i++) 
			{
				fore.transform.GetChild (i).gameObject.SetActive (false);
			}
			for (int i = 4; i < 8; i++) 
			{
				WJUtils.FindGameObjectByNameInAllChildren(this.gameObject,"Bg (" + i + ")").SetActive(false);
			}
			transform.localPosition = new Vector3(217,-34,0);
		}
	}

	public void PauseBar (bool pause)
	{
		if (pause) {
			Schedule.pauseAllSchedule (this.gameObject);
			foreach (var item in progressList) {
				DOTween.Pause(item);
			}
		} else {
			Schedule.resumeAllAction (gameObject);
			foreach (var item in progressList) {
				DOTween.Play(item);
			}
		}
	}
}
