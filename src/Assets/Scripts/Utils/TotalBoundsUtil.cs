/*
 * Computes a world-space box around the renderers of an object and all its descendants, recursing
 * through children and accumulating the box in static fields.
 */
using UnityEngine;

public class TotalBoundsUtil
{
	private static Bounds _totalBounds;
	private static bool _hasBounds;
	
	public static Bounds GetTotalBounds(GameObject obj)
	{
	    var rendObj = obj.renderer;
		_totalBounds = rendObj != null ? rendObj.bounds : new Bounds();
		_hasBounds = rendObj != null;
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
		        // The first renderer found seeds the box, so the default origin box is not
		        // included.
		        if (!_hasBounds)
		        {
		            _totalBounds = rendObj.bounds;
		            _hasBounds = true;
		        }
		        _totalBounds.Encapsulate(rendObj.bounds.min);
		        _totalBounds.Encapsulate(rendObj.bounds.max);
		    }

		    AddChildrenToBounds(subChild);
		}
	}
}
