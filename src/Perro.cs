/*
 * Holds lives that GameManager sets, projectiles lower and OnGUI checks.
 */
using UnityEngine;

public class Perro : MonoBehaviour 
{
	public int vida = 5;
	
	void Start ()
	{
	
	}
	
	void Update () 
	{
	
	}
}
