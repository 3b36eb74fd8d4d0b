using System.Collections.Generic;
using UnityEngine;

public class TrailSystemScript : MonoBehaviour
{
	public GameObject ParticleOj;		// The particle to instance
	public float EmitDistance;			// The distance before emitting a new particle
	public float FadeTime;				// The time a particle takes to fade out
	public Transform Container;			// The transform to contain the trail
	private Vector3 _lastEmitPoint;		// Keep track of the last point for determining emit distance
	private List<GameObject> _particleList; // The list of particles, for emitting, fading, and deleting
	private bool _isRunning;			// When true the trail is emitting
	private float _changePerFrame;		// Change per frame in size

	void Start()
	{
		_particleList = new List<GameObject>();

		// Figure out how much we should change per frame to reach the fade time
		_changePerFrame = Time.fixedDeltaTime / FadeTime;
		Play();
	}

	void Update()
	{
		if ( Container == null )
		{
			return;
		}

		AddNewParticles();
		UpdateParticles();
	}
	
	protected void AddNewParticles()
	{
		if ( _isRunning )
		{
			float distance = Vector3.Distance( _lastEmitPoint, transform.localPosition );
			// Only whole steps are emitted. The remainder carries over because _lastEmitPoint
			// advances only by EmitDistance, so 2.5 units at EmitDistance 1 emits 2 particles and
			// keeps 0.5.
			int numBits = (int)Mathf.Floor( distance / EmitDistance );
			for ( int emitCount = 0; emitCount < numBits; emitCount++ )
			{
				// Calculate vector with a magnitude of emitDistance
				Vector3 direction = transform.localPosition - _lastEmitPoint;
				// Shrinks the direction to exactly EmitDistance long.
				float ratio = EmitDistance / distance;
				direction.Scale( new Vector3( ratio, ratio, ratio ) );
				_lastEmitPoint += direction;
	
				// Emit Object
				GameObject newTrailItem = Instantiate( ParticleOj, transform.localPosition, Quaternion.Euler( 0, 180, 0 ) ) as GameObject;
				newTrailItem.transform.parent = Container;
				newTrailItem.transform.localPosition = _lastEmitPoint;
				_particleList.Add( newTrailItem );
				
				// Loop through at new distance
				if ( emitCount < numBits - 1 )
				{
					distance = Vector3.Distance( _lastEmitPoint, transform.localPosition );	
				}
			}
		}
	}
	
	protected void UpdateParticles()
	{
		// Iterates backwards so RemoveAt does not skip entries.
		for ( int i = _particleList.Count - 1; i >= 0; i-- )
		{
			GameObject particle = _particleList[i];
			// Scaling by deltaTime / fixedDeltaTime makes the fade follow time, not frame count.
			// For example, 0.01 at deltaTime 0.04 gives 0.02.
			float fadeSpeed = _changePerFrame * ( Time.deltaTime / Time.fixedDeltaTime );
			
			float alphaVal = particle.renderer.material.GetFloat( "_Alpha" );
			alphaVal -= fadeSpeed;
			if ( alphaVal > 0f )
			{
				particle.renderer.material.SetFloat( "_Alpha", alphaVal );
			}
			
			particle.transform.localScale -= new Vector3( fadeSpeed, fadeSpeed, fadeSpeed );
			// Removal depends on scale alone, and alpha stays at its last positive value.
			if ( particle.transform.localScale.x <= 0f )
			{
				_particleList.RemoveAt( i );
				Destroy( particle );
			}
		}
	}

	/**
	 * Start Emitting Particles
	 * */
	public void Play()
	{
		// Restarting from the current position stops a burst of particles from filling the gap
		// since Stop.
		_lastEmitPoint = transform.localPosition;
		_isRunning = true;
	}
	
	// 
	// Stop Emitting Particles
	//
	public void Stop()
	{
		_isRunning = false;
	}

	// 
	// Clear the Trail
	//
	public void Clear()
	{
		for ( int i = _particleList.Count - 1; i >= 0; i-- )
		{
			Destroy( _particleList[i] );
		}
		_particleList.Clear();
	}
}
