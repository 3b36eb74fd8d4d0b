/*
 * Shows a pooled text popup. Callers set the title and points labels, then StartAnim bounces it
 * from a tiny scale up to full size and fades its labels out. At the end AnimFinished raises
 * PopupFinished and returns the object to its pool. Awake runs InitValues before
 * GetComponentLinks, and both are virtual so subclasses can change the scales and the components
 * they fade.
 */
using UnityEngine;

public class TextPopupScript : MonoBehaviour 
{
	public delegate void PopupEventHandler(GameObject popupObj);
	public event PopupEventHandler PopupFinished;
	
	
	[HideInInspector]
	public ObjectPoolScript 	ObjectPool;
	
	protected UILabel[] 		_uiLabels;

	protected Vector3 			_objScaleStart	= new Vector3(0.01f, 0.01f, 0.01f);
	protected Vector3 			_objScaleEnd 	= new Vector3(1f, 1f, 1f);
	
	
	private void Awake()
	{	
		InitValues();
		
		GetComponentLinks();
	}
	
	protected virtual void InitValues()
	{
		// Scale so it fits across the screen regardless of resolution
		_objScaleStart *= NGUICustomTools.GetGlobalScaleAdjust();
		_objScaleEnd *= NGUICustomTools.GetGlobalScaleAdjust();
	}
	
	protected virtual void GetComponentLinks()
	{
		// Get the NGUI labels
		_uiLabels = GetComponentsInChildren<UILabel>();
	}
	
	
	private void Update()
	{
	}
	
	
	public void SetTitle(string str)
	{
		transform.Find("TitleLabel").gameObject.GetComponent<UILabel>().text = str;
	}

	/// <summary>
	/// Only positive values get a leading "+": 50 gives "+50", 0 gives "0" and -20 gives "-20".
	/// </summary>
	public void SetPoints(int points)
	{
		string prefix 	= points > 0 ? "+" : string.Empty;
		transform.Find("PointsLabel").gameObject.GetComponent<UILabel>().text = prefix + points.ToString();
	}
	

	/// <summary>
	/// When holdOnScreen is true the popup stays at full alpha until a caller invokes AnimateOut
	/// itself.
	/// </summary>
	public virtual void StartAnim(bool holdOnScreen=false)
	{
		// Start as visible and at the small start scale
		gameObject.transform.localScale = _objScaleStart;		
		foreach(UILabel lab in _uiLabels)
		{
			lab.color = new Color(lab.color.r, lab.color.g, lab.color.b, 1);
		}
		
		// Scale up
		iTween.ScaleTo(gameObject, iTween.Hash("scale", _objScaleEnd, "time", .4f, "easetype", iTween.EaseType.easeOutBounce));
		
		// Animate out (if desired)
		if(true != holdOnScreen)
		{
			AnimateOut();
		}
	}

	public void AppearWithoutFade()
	{
		foreach(UILabel lab in _uiLabels)
		{
			lab.color = new Color(lab.color.r, lab.color.g, lab.color.b, 1);
		}
		gameObject.transform.localScale = _objScaleEnd;
	}
	
	/// <summary>
	/// The default 0.4 s delay matches the 0.4 s scale-up, so the labels start fading as the bounce
	/// ends.
	/// </summary>
	public virtual void AnimateOut(bool withDelay=true)
	{
		float delay = withDelay ? 0.4f : 0f;
		// Animate from in to out
		iTween.ValueTo(gameObject, iTween.Hash( "delay", delay, "onupdate", "SetLabelsAlpha", "onupdatetarget", gameObject, "from", 1, "to", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo, "oncomplete", "AnimFinished", "oncompletetarget",gameObject));				
	}
	
	
	private void SetLabelsAlpha(float val)
	{
		foreach(UILabel lab in _uiLabels)
		{
			lab.color = new Color(lab.color.r, lab.color.g, lab.color.b, val);
		}
	}
	
	/// <summary>
	/// Listeners are notified before the object is handed back to the pool through its
	/// PooledObjectScript.
	/// </summary>
	private void AnimFinished()
	{
		if (null != PopupFinished)
		{
			PopupFinished(gameObject);
		}
		GetComponent<PooledObjectScript>().Repool(0);
	}
}
