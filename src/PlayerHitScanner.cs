/*
 * Sends the car's trigger contacts to Player by tag. Enemy calls ApplyDamage, while Coin, Sack and
 * Ammo credit the player and retire the pickup.
 */
using UnityEngine;

public class PlayerHitScanner : MonoBehaviour {

	public Player player;
	

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag=="Enemy"){
			player.ApplyDamage();
			Debug.Log("Collider");
		}else if(collider.gameObject.tag=="Coin"){
			player.AddCoin();
			// The PowerUp component sits on the collider's parent, so a pickup's trigger must be a
			// child object of it.
			collider.transform.parent.GetComponent<PowerUp>().CallDestroy();
		}else if(collider.gameObject.tag=="Sack"){
			player.AddSack();
			collider.transform.parent.GetComponent<PowerUp>().CallDestroy();
		}else if(collider.gameObject.tag=="Ammo"){
			player.AddAmmo();
			collider.transform.parent.GetComponent<PowerUp>().CallDestroy();
		}
	}
}
