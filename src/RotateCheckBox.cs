/*
 * Works as a radio-style tab among RotateCheckBox siblings under one parent and shows or hides a
 * target page. A touch counts as a click only if no move came since the last release and the
 * release is within 0.5 world units of the box. Selecting clears the siblings and marks the box
 * dirty. OnDoRefresh then fades the unselected button and toggles TargetPage.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// Class: CheckBox
/// </summary>
public class RotateCheckBox : DirtyObject
{
	protected int num = 0;

	public delegate void EventScrollCheckBox (RotateCheckBox sender);

	public event EventScrollCheckBox OnClick;

	protected bool mIsSelected = false;

	public string ScrollItemKey = string.Empty;

	public bool IsSelected
	{ 
		get
		{ 
			return mIsSelected; 
		}
		set
		{ 
			// Only real changes propagate, so clearing a sibling never sets off another sweep.
			if ( mIsSelected != value )
			{ 
				mIsSelected = value; 
				if ( mIsSelected ) 
				{ 
					RotateCheckBox[] cbs = QueryCheckBoxsInParent (); 
					if ( cbs != null ) 
					{ 
						for ( int i = 0; i < cbs.Length; i++ ) 
						{ 
							if ( cbs[i] != this ) 
							{ 
								cbs[i].IsSelected = false; 
							} 
						} 
					} 
				}
				Dirty ();
			}
		}
	}

	public UIButton SelectedButton;
	public UIButton UnSelectedButton;

	public GameObject TargetPage;
	protected NGUIEventDelegate backEvent;

	public bool IsChoosed;

	void Start()
	{
		backEvent  = GetComponent<NGUIEventDelegate> ();
		backEvent.OnMoving += OnBackMoving;
		backEvent.OnTouchEnd += OnBackTouchEnd;
	}


	protected bool IsMoved;
	protected void OnBackMoving(NGUIEventDelegate sender)
	{
		IsMoved = true;
	}

	protected void OnBackTouchEnd(NGUIEventDelegate sender)
	{
		if (!IsMoved)
		{
			Vector3 point = UICamera.currentTouch.pos;
			point = UICamera.mainCamera.ScreenToWorldPoint(point);
			point.z = 0;
			if (Vector3.Distance (this.transform.position, point) < 0.5f) {

				if (OnClick != null)
					OnClick (this);
				num++;
				IsSelected = true;
			}
		}
		else
		{
			// A drag uses up its release: the flag resets and that touch does not click.
			IsMoved = false;	
		}
	}

	protected RotateCheckBox[] QueryCheckBoxsInParent()
	{
		// GetComponentsInChildren also returns deeper descendants and, by default, only active
		// ones.
		return transform.parent.gameObject.GetComponentsInChildren<RotateCheckBox>();
	}

	protected void OnClickBtn()
	{
	}

	protected override void OnDoRefresh()
	{
		base.OnDoRefresh ();
		UISprite unSelectedBtn = UnSelectedButton.GetComponent<UISprite>();
		if (mIsSelected)
		{
			// When selected the unselected-button sprite fades to full alpha, otherwise to zero,
			// over 0.2 seconds.
			DOTween.To(()=> unSelectedBtn.alpha,(al)=>unSelectedBtn.alpha=al, 1f,0.2f);
		}
		else
		{
			DOTween.To(()=> unSelectedBtn.alpha,(al)=>unSelectedBtn.alpha=al, 0f,0.2f);
		}
		if (TargetPage)
		{
			UIPanel panel = TargetPage.GetComponent<UIPanel>();
			if (panel)
			{
				// Kills any running fade on this panel, since the panel is the fade's tween id,
				// before showing or hiding it.
				DOTween.Kill(panel);

				if (mIsSelected) {
					panel.gameObject.SetActive(true);
					if (panel.alpha != 1) {
						DOTween.To(()=> panel.alpha,(alpha)=>panel.alpha=alpha, 1,0.3f).SetId(panel);
					}
				}
				else {
					panel.gameObject.SetActive(false);
				}
			}
			else
			{
				TargetPage.gameObject.SetActive(mIsSelected);
			}
		}
	}
}
