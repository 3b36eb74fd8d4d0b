/*
 * Runs one pooled bomb blast for as long as its animation clip plays. Items entering the trigger
 * are deflected if they are black pebbles and exploded otherwise. Each hit is logged by type and
 * position in _itemsHit, and SetBombObj logs the bomb itself the same way. ItemHitEvent receives
 * the growing list on every hit, and BombBlastFinishedEvent receives it once more when the clip
 * ends, just before the object is repooled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BombBlastScript : MonoBehaviour 
{
	
	public delegate void BombBlastFinishedEventHandler( BombBlastEventArgs eventArgs );
	public event BombBlastFinishedEventHandler BombBlastFinishedEvent;
	
	public delegate void ItemHitEventHandler( BombBlastEventArgs eventArgs );
	public ItemHitEventHandler ItemHitEvent;
	
	protected static float _BLAST_VEL = 100.0f;
	
	protected bool _started;
	protected List<KeyValuePair<GameDefs.eItemType, Vector3>> _itemsHit;
	
	void OnEnable ()
	{
		// A new list is made on every activation because the object is reused from the pool; event
		// args already sent keep the earlier list.
		_itemsHit = new List<KeyValuePair<GameDefs.eItemType, Vector3>>();
		
		// On the first activation OnEnable runs before Start while _started is still false, so
		// Start launches the timer; on later reactivations from the pool, this branch launches it.
		if ( _started ){
			StartCoroutine( WaitForAnimComplete() );
		}
	}
	
	void Start ()
	{
		_started = true;
		
		if ( _started ){
			StartCoroutine( WaitForAnimComplete() );
		}
	}
	
	void OnTriggerEnter ( Collider other )
	{
		if ( other.gameObject.tag=="Item" ) {
			ItemScript itemScript = other.gameObject.GetComponent<ItemScript>();
			
			//Hmmm, should not get hit if held by player
			if ( itemScript.ItemState == ItemScript.eItemState.Hold ){
				return;
			}
			
			// Gives the direction from the blast centre to the item in the XY plane. For example,
			// an item 3 right and 3 up gives atan2(3, 3) = 45°, so a pebble gets velocity (70.7,
			// 70.7, 0).
			Vector2 dirVec = new Vector2( other.gameObject.transform.position.x - transform.position.x , other.gameObject.transform.position.y - transform.position.y );
			float angle = Mathf.Atan2 ( dirVec.y , dirVec.x ) * ( Mathf.Rad2Deg );
			
			if ( itemScript.ItemType == GameDefs.eItemType.BLACK_PEBBLE ){
				Vector3 vel = new Vector3 ( Mathf.Cos ( Mathf.Deg2Rad * angle ) * _BLAST_VEL ,  Mathf.Sin (  Mathf.Deg2Rad * angle ) * _BLAST_VEL  , 0.0f );
				Vector3 scale = new Vector3( 10.0f, -10.0f, 10.0f );
				itemScript.Deflect( vel, scale );
			}
			else{
				itemScript.Explode( true, angle );
			}
			
			ItemHit( other.gameObject );
		}
	}
	
	public void SetBombObj ( GameObject bombObj )
	{
		ItemHit( bombObj );
	}
			
	protected void ItemHit ( GameObject itemObj )
	{
		// The same list instance goes into every event args, so listeners see every hit so far,
		// not only this one.
		_itemsHit.Add( new KeyValuePair<GameDefs.eItemType, Vector3>( itemObj.GetComponent<ItemScript>().ItemType, itemObj.transform.position ) );
		
		if ( ItemHitEvent!=null ){
			ItemHitEvent( new BombBlastEventArgs( gameObject, _itemsHit ) );
		}
	}
	
	protected IEnumerator WaitForAnimComplete ()
	{
		// Waits for the legacy Animation component's clip length, so the blast lasts exactly as
		// long as its animation.
		yield return new WaitForSeconds ( animation.clip.length );
		if (BombBlastFinishedEvent != null)
		{
			BombBlastFinishedEvent( new BombBlastEventArgs( gameObject, _itemsHit ) );
		}
		
		GetComponent<PooledObjectScript>().Repool(0.0f);
	}
}

/// <summary>
/// Stores the blast's list by reference, so entries added after an event was raised still show up
/// through it.
/// </summary>
public class BombBlastEventArgs : System.EventArgs
{
	public List<KeyValuePair<GameDefs.eItemType, Vector3>> ItemsHit;
	public GameObject BlastObj;
	
	public BombBlastEventArgs( GameObject blastObj, List<KeyValuePair<GameDefs.eItemType,Vector3>> itemsHit )
	{
		BlastObj = blastObj;
		ItemsHit = itemsHit;
	}
}
