/*
 * Stair variant that blocks movement and uses a toilet sprite; attacking it loads the next level
 * when the attacker is the player.
 */
using UnityEngine;

public class Toilet : Stair
{
	public Toilet () {}

	public override bool IsAttackable () {
		return true;
	}

	public override bool IsBlocking () {
		return true;
	}

	public override void SetupSprite () {
		this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/world/props/toilet");
	}

	public override bool Damage (int amount, Actor source)
	{
		// The source is cast to Mover, so a source that is not a Mover throws.
		this.toggle (true, (Mover)source);
		return true;
	}

	public void toggle(bool byPlayer, Mover by) {
		if(by is Player) {
			GameManager.Instance.LoadNextLevel();
		}
	}
}
