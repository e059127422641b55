/*
 * Destroys its GameObject on the first frame after the attached ParticleSystem is no longer alive.
 */
using UnityEngine;

[System.Serializable]
public class scrParticleAutodestroy : MonoBehaviour  {
	private ParticleSystem ps;
	public virtual void Start () {
		ps = (ParticleSystem)this.GetComponent(typeof(ParticleSystem));
	}
	public virtual void Update () {
		if ((bool)ps && !(ps.IsAlive())) {
			Destroy(base.gameObject);
		}
	}
}
