using UnityEngine;

/// <summary>
/// A rock that the player pushes a tile ahead and steps after.
/// </summary>
public class Boulder : Prop {
	public Boulder() : base() {}

	public override bool IsAttackable() {
		return true;
	}

	public override bool IsBlocking() {
		return true;
	}

	public override bool IsMovable() {
		return true;
	}

	public override void SetupSprite() {
		base.SetupSprite();

		this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/world/props/boulder");
	}
}
