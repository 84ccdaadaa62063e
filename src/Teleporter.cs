/*
 * Floor prop that moves a walking creature to a destination tile read from the level XML. Entering
 * it updates the creature's position and tile occupancy at once, then queues the visible jump
 * after the creature's last animation. When showDestination is set, Init places a half-transparent
 * copy of the teleporter's sprite over the destination, and Update shows it only while the player
 * is one step away.
 */
using UnityEngine;
using System.Xml;

public class Teleporter : Prop {
	public enum Style { orange = 0, cyan = 1, red = 2, green = 3, purple = 4 }
	public Teleporter.Style style;
	public bool showDestination = true;
	public Walkable destination;

	private GameObject destObject;

	public Teleporter() : base() { }

	public override void Init() {
		base.Init();

		if (showDestination) {
			destObject = new GameObject();
			SpriteRenderer renderer = destObject.AddComponent<SpriteRenderer>();
			// Copies whatever sprite the renderer holds when Init runs.
			renderer.sprite = spriteRenderer.sprite;
			renderer.color = new Color(1,1,1,0.5f);
			renderer.sortingLayerName = "Enemies";

			destObject.transform.position = destination.transform.position;

			destObject.SetActive(false);
		}
	}

	public override bool IsAttackable() { return false; }

	public override bool IsBlocking() { return false; }

	void Warp_Anim(Mover mover, Vector3 destination) {
		mover.transform.position = destination;
	}

	public override void OnEnter(Mover m) {
		
		// If the destination is occupied, or the mover flies, nothing happens and the creature
		// stays on the teleporter.
		if (destination.Creature == null && !m.IsFlying) {
			m.SetPosition(destination.X, destination.Y);
			// The tile under the teleporter is cleared before the destination takes the creature,
			// so the creature is recorded on only one tile.
			GameManager.Instance.Map.GetTileAt(this.X, this.Y).Creature = null;
			destination.Creature = m;
			
			AnimationManager.EnqueueAnimation(m, new AnimFunction(m, () => {
				Warp_Anim(m, destination.transform.position);
			}, AnimationManager.GetLastAnim(m)));
		}
	}

	public void Update() {
		if (!showDestination)
			return;

		if (Utils.AreAdjacent(GameManager.Instance.Player.transform.position, this.transform.position)) {
			if (!destObject.activeSelf)
				destObject.SetActive(true);
		}
		else {
			if (destObject.activeSelf)
				destObject.SetActive(false);
		}
	}

	public override void SetupSprite() {
		base.SetupSprite();

		this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/world/props/prop_teleport_" + (int) style);
	}

	public override void LoadFromXml(ref XmlReader reader)
	{
		base.LoadFromXml(ref reader);

		this.style = (Teleporter.Style) int.Parse(reader.GetAttribute("style"));

		int dx = int.Parse(reader.GetAttribute("destination_x"));
		int dy = int.Parse(reader.GetAttribute("destination_y"));

		// The cast expects a walkable tile: a tile of another kind throws, and a spot with no tile
		// gives null.
		this.destination = (Walkable)Utils.GetTileAt(dx, dy);
	}
}
