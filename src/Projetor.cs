/*
 * Follows its target's position every frame and destroys itself once the target is gone.
 */
using UnityEngine;

public class Projetor : MonoBehaviour
{
	public Transform target;

    void Update(){
		if(target){
            this.transform.position=target.position;
		}else{
			Destroy(this.gameObject);
		}
	}
	
    public void Set(Transform target){
        this.target = target;
    }
}
