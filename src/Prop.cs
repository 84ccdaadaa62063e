/*
 * Base for map objects that sit on a tile. Activation registers the prop with the game manager,
 * and loading from XML places it on the tile at its coordinates. Removal is deferred: Die clears
 * the tile and marks the prop destroyed. Damage on a destroyed prop then queues a death animation
 * after the source's last animation, which unregisters and destroys the object.
 */
using UnityEngine;
using System.Xml;

public abstract class Prop : Actor
{
	protected bool destroyed;

	protected Prop() {
	}

	public abstract bool IsAttackable();
	public abstract bool IsBlocking();

	public override void Activate() {
		GameManager.Instance.AddProp(this);
		base.Activate();
	}

	public virtual void OnEnter(Mover m) {
		// noop
	}

	public virtual void OnExit(Mover m) {
		// noop
	}

	public virtual void Trigger(Mover m) {
		// noop
	}

	public virtual void StartTurn() {
	}

	public virtual bool IsMovable() { return false; }

	public virtual void Die() {
		// The tile is freed at once, so movement checks see it empty while the object stays until
		// its death animation runs.
		Tile.Prop = null;
		destroyed = true;
	}

	public override void Damage_Anim(int amount, Actor source) {
		if (destroyed) {
			Death_Animation(AnimationManager.GetLastAnim(source));
		}
	}
	public virtual void Death_Animation(Anim prev) {
		AnimationManager.EnqueueAnimation(this, new AnimFunction(this, () => {
			GameManager.Instance.RemoveProp(this);
			
			Destroy(gameObject);
		}, prev));
	}

	public void setDestroy() {
		destroyed = true;
	}
	public override bool Damage(int amount, Actor source) {
		return base.Damage(amount, source);
	}

	public override bool CanActuallyMoveHere(Tile t) {
		// A prop may move only onto a tile the base check allows and that holds neither a prop nor
		// a creature.
		if (base.CanActuallyMoveHere(t) && t.Prop == null && t.Creature == null) {
			return true;
		}

		return false;
	}

	public override void LoadFromXml(ref XmlReader reader) {
		base.LoadFromXml(ref reader);
		Utils.GetTileAt(this.X, this.Y).Prop = this;
	}

	public virtual void PostLoad() { }
}
