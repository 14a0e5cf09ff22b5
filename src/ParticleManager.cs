using UnityEngine;

/// <summary>
/// Makes particle effects from the prefabs in Resources/Particles. They show only while the
/// Particle option is on; a caller that needs the object anyway (the medal drop flies to its
/// button and ends in a callback) gets it stopped while the option is off.
/// </summary>
public class ParticleManager
{
	/// <summary>
	/// Seconds a particle object lives; longer than any tween put on one.
	/// </summary>
	static float particleLifetime = 3f;

	/// <summary>
	/// Returns null when the Particle option is off and alwaysCreate is false.
	/// </summary>
	public static ParticleSystem Create(string name, Vector3 position, bool alwaysCreate = false)
	{
		bool isParticleOn = BossManager.sharedBossManager.playerDatabase.optionParticle;
		if (!alwaysCreate && !isParticleOn)
		{
			return null;
		}

		GameObject obj = Object.Instantiate(Resources.Load<GameObject>("Particles/" + name));
		obj.transform.position = position;
		Object.Destroy(obj, particleLifetime);
		ParticleSystem particle = obj.GetComponent<ParticleSystem>();
		if (!isParticleOn)
		{
			particle.Stop();
		}
		return particle;
	}
}
