using UnityEngine;
using System.Xml;

public class FireTrap : Prop {
	public bool armed;

	public FireTrap() : base() {}

	public override bool IsAttackable() {
		return false;
	}

	public override bool IsBlocking() {
		return false;
	}

	/// <summary>
	/// Arms every other turn; arming burns whoever stands on the trap.
	/// </summary>
	public override void StartTurn() {
		base.StartTurn();

		armed = !armed;
		AnimationManager.EnqueueAnimation(this, new AnimSwapSprite(this, LoadSprite()));
		if (armed) {
			Burn(Tile.Creature);
		}
	}

	/// <summary>
	/// A mover walking onto the armed trap burns.
	/// </summary>
	public override void OnEnter(Mover m) {
		base.OnEnter(m);

		if (armed) {
			Burn(m);
		}
	}

	/// <summary>
	/// Flying movers pass over the flames. The trap is the source, so its forScore decides whether
	/// the burn lowers the player's score.
	/// </summary>
	void Burn(Mover m) {
		if (m != null && !m.IsFlying) {
			m.Damage(1, this);
			m.Damage_Anim(1, this);
		}
	}

	public override void SetupSprite() {
		base.SetupSprite();

		this.GetComponent<SpriteRenderer>().sprite = LoadSprite();
	}

	Sprite LoadSprite() {
		if (armed) {
			return Resources.Load<Sprite>("Sprites/world/props/firetrap_on");
		}
		return Resources.Load<Sprite>("Sprites/world/props/firetrap_off");
	}

	public override void LoadFromXml(ref XmlReader reader) {
		base.LoadFromXml(ref reader);
		// armed is optional and stays false when absent.
		string armedAttribute = reader.GetAttribute("armed");
		if (armedAttribute != null) {
			this.armed = bool.Parse(armedAttribute);
		}
	}
}
