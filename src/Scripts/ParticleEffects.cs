using UnityEngine;

/// <summary>
/// Scene singleton that spawns explosion particles and plays one shared explosion sound. Callers
/// reach it through Instance.
/// </summary>
public class ParticleEffectHelper : MonoBehaviour {
	//Scene instance. 
	
	public static ParticleEffectHelper Instance;
	
	//------------------------
	// ASTEROID 
	//------------------------
	public ParticleSystem particleEffectAsteroid; //Asteroid Variable
	
	//----------------------------------
	// ENEMY SHIP
	//----------------------------------
	public ParticleSystem particleEffectEnemyShip; //Enemy Ship Variable
	
	//----------------------------------
	// PLAYER
	//----------------------------------
	public ParticleSystem particleEffectPlayer; //Player Variable
	
	//----------------------------------
	// AUDIO CLIPS
	//----------------------------------
	
	public AudioClip explosionSound; //Audio clip played on every explosion.
	

	//----------------------------
	// AWAKE METHOD
	//----------------------------
	
	void Awake () {
		// Set on the referenced systems, so every clone made from them inherits the layer.
		particleEffectAsteroid.renderer.sortingLayerName = "Player";
		particleEffectEnemyShip.renderer.sortingLayerName = "Player";
		particleEffectPlayer.renderer.sortingLayerName = "Player";
		//If instance already exists, give error message.
		if(Instance != null) {
			// A second helper only logs an error and then replaces Instance, so the newest one
			// wins.
			Debug.LogError("Multiple instances of ParticleEffectHelper");
		}
		
		//Store this instance as the singleton
		Instance = this;
	}
	
	//------------------------------------
	// ASTEROID EXPLOSION METHOD
	//------------------------------------
	
	public void ExplosionAsteroid(Vector3 position) {
		//Instantiate particle effect
		instantiate(particleEffectAsteroid, position);
		
		//Play audio on the audio source of this helper object.
		audio.PlayOneShot(explosionSound);
	}
	

	//-------------------------------------
	// ENEMY SHIP METHOD
	//-------------------------------------
	public void ExplosionEnemyShip(Vector3 position) {
		// Each call creates a new clone, which is destroyed after the system's startLifetime. For
		// example, 1.5 s means the clone goes 1.5 s after spawning.
		instantiate(particleEffectEnemyShip, position);
		
		// Plays on the helper's own source, so the sound continues after the caller destroys
		// itself.
		audio.PlayOneShot(explosionSound);
	}

	//-------------------------------------
	// PLAYER EXPLOSION METHOD
	//-------------------------------------	

	public void ExplosionPlayer(Vector3 position) {
		// Called before PlayerHealth destroys the player, so the position passed in is still
		// valid.
		instantiate(particleEffectPlayer, position);
		
		audio.PlayOneShot(explosionSound);
	}
	
	//------------------------------
	// INSTANTIATE
	//------------------------------
	
	private ParticleSystem instantiate(ParticleSystem prefab, Vector3 position) {
		//Instantiate Gameobject at position. Return component class
		ParticleSystem newParticleSystem = Instantiate(prefab, position, Quaternion.identity) as ParticleSystem;
		
		//Destroy this gameobject after finish playing
		Destroy(newParticleSystem.gameObject, newParticleSystem.startLifetime);
		
		//Return new particle system
		return newParticleSystem;
	}
}
