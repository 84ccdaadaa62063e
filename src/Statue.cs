/*
 * Blocking, non-attackable decoration whose style attribute, 0 to 2, picks one of three numbered
 * statue sprites.
 */
using UnityEngine;
using System.Xml;

public class Statue : Prop
{
	public enum Style { one = 0, two = 1, three = 2 }
	public Statue.Style style;

	public Statue() : base() {
	}

	public override bool IsAttackable() { return false; }

	public override bool IsBlocking() { return true; }

	public override void SetupSprite() {
		base.SetupSprite();

		this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/world/props/statue_" + (int) style);
	}

	public override void LoadFromXml(ref XmlReader reader) {
		base.LoadFromXml(ref reader);

		// A style that cannot be parsed throws; a style of 2, for example, loads statue_2.
		this.style = (Statue.Style) int.Parse(reader.GetAttribute("style"));
	}
}
