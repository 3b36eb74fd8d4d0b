using UnityEngine;

// sits on a child trigger collider (e.g. the cap's "CloseShaveCollider")
// and passes its trigger hits up to the scripts of its parents
public class ChildTriggerScript : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		SendMessageUpwards("ChildOnTriggerEnter", new ChildTriggerEventArgs(collider, other), SendMessageOptions.DontRequireReceiver);
	}
}
