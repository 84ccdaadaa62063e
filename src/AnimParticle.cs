/*
 * Non-blocking by default, this spawns a particle prefab on its first update, then drives it every
 * frame until onAnimationEnded marks it done.
 */
using UnityEngine;

public class AnimParticle : Anim
{
    
    public GameObject particle { get; private set; }
    private Vector3 position;
    public bool animate { get; private set; }
    private Particle prt;
    private Quaternion rotation;

    public AnimParticle(Actor actor, GameObject particle, Vector3 pos, Quaternion? rotation = null,Anim prev = null, bool blocking = false) : base(actor, prev, blocking)
    {
        animate = false;
        this.particle = particle;
        position = pos;
        if(rotation == null)
        {
            this.rotation = Quaternion.identity;
        }
        else
        {
            this.rotation = (Quaternion)rotation;
        }      
    }

    public override void Update(float deltaTime)
    {
        if (!animate)
        {
            // Spawning waits for the first Update, so the particle appears only when the queue
            // reaches this animation.
            prt = Object.Instantiate(particle, position, rotation).GetComponent<Particle>();            
            prt.Init(this);
            animate = true;
        }
        prt.ParticleUpdate(deltaTime);
        
    }

    /// <summary>
    /// The only place this class sets isDone; the spawned Particle is handed this instance in Init.
    /// </summary>
    public void onAnimationEnded()
    {
        isDone = true;
    }
}
