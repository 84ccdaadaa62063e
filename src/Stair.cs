/*
 * Non-blocking stair prop. The GoingDown attribute sets its direction and sprite, and a player
 * entering a down stair loads the next level.
 */
using UnityEngine;
using System.Xml;

public class Stair : Prop {
	public bool GoingDown;

	public Stair() : base() {}

	public override void OnEnter(Mover m) {
		base.OnEnter(m);

		if (GoingDown && m is Player) {
			// The load is queued after the player's last animation so that the step onto the stair
			// plays before the level changes.
			AnimationManager.EnqueueAnimation(m, new AnimFunction(m, () => {
				GameManager.Instance.LoadNextLevel();
			}, AnimationManager.GetLastAnim(m)));
		}
	}

	public override bool IsAttackable() {
		return false;
	}

	public override bool IsBlocking() {
		return false;
	}

	public override void SetupSprite() {
		base.SetupSprite();

		if (GoingDown) {
			this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/world/props/prop_stairs_down");	
		}
		else {
			this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/world/props/prop_stairs_up");
		}
	}

	public override void LoadFromXml(ref XmlReader reader) {
		base.LoadFromXml(ref reader);
		this.GoingDown = bool.Parse(reader.GetAttribute("GoingDown"));
	}
}
