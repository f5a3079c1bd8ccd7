/*
 * Starts every assigned particle system of a composite explosion at once when the object starts.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public ParticleSystem Main;
	public ParticleSystem[] Ring;
	public ParticleSystem Flash;
	public ParticleSystem[] Debris;

	// Use this for initialization
	public void Start () 
	{
		Main.Play ();
		
		for (int i = 0; i < Ring.Length; i++) 
		{
			Ring[i].Play();	
		}
		
		Flash.Play ();
		
		for (int i = 0; i < Debris.Length; i++) 
		{
			Debris[i].Play();
		}
		
	}

}
