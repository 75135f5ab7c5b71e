using UnityEngine;

/*Script para los proyectiles que caen del cielo*/

public class Proyectil : MonoBehaviour 
{
	public GameObject objetivo;
	public GameObject gm;
	public float factor = 0.5f;
	
	
	/// <summary>
	/// A projectile with no dog to chase destroys itself.
	/// </summary>
	void Start ()
	{
	
		if(objetivo == null)
		{
			objetivo = GameObject.Find("Perro");
		}
		if(objetivo == null)
		{
			Destroy(gameObject);
		}
		if(gm == null)
		{
			gm = GameObject.Find ("GameManager");
		}
		
	
	}
	
	void Update () 
	{
		RaycastHit hit;
		
		// Destroy waits for the frame's end, so a projectile with no dog still gets here once.
		if(objetivo == null)
		{
			return;
		}
		
		Vector3 moveDir = new Vector3(objetivo.transform.position.x - transform.position.x , objetivo.transform.position.y - transform.position.y);
			
		// Moves a fixed 0.5 units per frame regardless of frame time, since factor is not scaled
		// by deltaTime.
		transform.Translate(moveDir.normalized * factor); 
		
		// Within 0.6 units counts as a hit on the dog; farther than 50 counts as lost and is
		// removed without penalty.
		if(moveDir.magnitude <= 0.6f)
		{
			QuitaVida();
		}
		if(moveDir.magnitude > 50f)
		{
			Destroy(gameObject);
		}
		
		// Every projectile runs this raycast; only the one hit scores, so a click counts once.
		if(Input.GetMouseButton(0))
		{
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			{		
				
				if(hit.transform == transform && (hit.transform.name.Contains("Proyectil") || hit.transform.tag == "Proyectil"))
				 {
				 	DestruyeYPuntos(hit.transform.gameObject);			
				 }	
				
			}
		}
	}
	
	void OnCollisionEnter(Collision Golpe)
	{
		if(Golpe != null && Golpe.transform.name == "Perro")
		{
			QuitaVida();
		}
	}
	
	void QuitaVida()
	{
		objetivo.GetComponent<Perro>().vida --;
		Destroy(gameObject);
	}
	
	void DestruyeYPuntos(GameObject go)
	{
		gm.GetComponent<GameManager> ().SumaPunto ();
		Destroy(go);
	}
	
}
