using UnityEngine;
using System.Collections;

public class MouseInstantiate : MonoBehaviour
{
	//This is the GameObject you will be instantiating.
	//Create a prefab in your assets folder and set this to the name of your prefab.
	public GameObject prefabToInstantiate;
	public GameObject player;
	
	public FPSPlayer wpcom;
	
	
	
	//Set the speed the projectile will travel at. This is changeable in the inspector.
	public float speed = 7;

	//The Update function, fires once per frame
	public void Update()
	{

		
		//When the fire button is pressed, this block of code is executed.
		if (ControlFreak2.CF2Input.GetButtonDown("Fire") && prefabToInstantiate != null && wpcom.IronsightsComponent.reloading == false)
		{
			//This is the script that instantiates the projectile and gets it moving at a certain speed.
			GameObject TheObject = (GameObject)Instantiate(prefabToInstantiate, player.transform.position, player.transform.rotation);
			// Only projectiles with a Rigidbody get a velocity and the ten-second destroy timer;
			// others stay where spawned.
			if(TheObject.GetComponent<Rigidbody>() != null){
				TheObject.GetComponent<Rigidbody>().velocity = wpcom.WeaponBehaviorComponent.weaponLookDirection * speed;
				StartCoroutine(desBall(TheObject));
			}
		}
	}
	
	IEnumerator desBall(GameObject obj)
	{
		// The timer runs on this component, so deactivating its object stops the coroutine and the
		// projectile is kept.
		yield return new WaitForSeconds(10);
		
		Destroy(obj);
	}
}
