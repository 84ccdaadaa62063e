/*
 * Grid-placed effect whose Animator is stepped by hand through ParticleUpdate, not by Unity. It
 * destroys itself when its animation signals the end, first telling the AnimParticle that started
 * it.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(SpriteRenderer))]
public class Particle : MonoBehaviour
{

    public int X { get; private set; }
    public int Y { get; private set; }
    private AnimParticle animParticle = null;
    protected Animator animator;

    public void SetPosition(int x, int y)
    {
        X = x;
        Y = y;
    }

    /// <summary>
    /// The animator is disabled so only ParticleUpdate advances it, in step with the scaled game
    /// time; grid coordinates come from the rounded transform position.
    /// </summary>
    public virtual void Init(AnimParticle a)
    {
        animParticle = a;
        SetPosition(Mathf.RoundToInt(this.gameObject.transform.position.x), Mathf.RoundToInt(this.gameObject.transform.position.y));
        animator = GetComponent<Animator>();
        animator.enabled = false;
    }

    public void ParticleUpdate(float deltaTime)
    {
        animator.Update(deltaTime);
    }

    /// <summary>
    /// Metodo INVOCATO dall'animazione quando termina
    /// </summary>
    public void onAnimationEnd()
    {
        // The AnimParticle is notified before Destroy; it is null when Init was given none.
        animator.StopPlayback();
        if (animParticle != null)
        {
            animParticle.onAnimationEnded();
        }

        Destroy(gameObject);
    }

}
