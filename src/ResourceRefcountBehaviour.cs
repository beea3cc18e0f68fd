/*
 * Ties a cached resource's reference count to this object's lifetime: assigning increments it,
 * while replacing or destroying decrements the previous one.
 */
using UnityEngine;

public class ResourceRefcountBehaviour : MonoBehaviour {
	
	private ResourceCache.Resource targetResource;
	
	public void SetTargetResource(ResourceCache.Resource target){
		if(targetResource != null) targetResource.DecRef();
		targetResource = target;
		if(targetResource != null) target.IncRef();
	}
	
	void OnDestroy() {
		if(targetResource != null){
			targetResource.DecRef();
		}
	}
}
