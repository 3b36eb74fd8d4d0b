using UnityEngine;

public class TotalBoundsUtil
{
	private static Bounds _totalBounds;
	
	public static Bounds GetTotalBounds(GameObject obj)
	{
	    var rendObj = obj.renderer;
		_totalBounds = rendObj != null ? rendObj.bounds : new Bounds();
		AddChildrenToBounds(obj.transform);
		return _totalBounds;
	}
		
	private static void AddChildrenToBounds(Transform child)
	{
		foreach(Transform subChild in child)
		{
		    var rendObj = subChild.gameObject.renderer;
		    if (rendObj != null)
		    {
		        _totalBounds.Encapsulate(rendObj.bounds.min);
		        _totalBounds.Encapsulate(rendObj.bounds.max);
		    }

		    AddChildrenToBounds(subChild);
		}
	}
}
