/*
 * Blocking map object that shows its title and text in the sign panel when attacked; both are read
 * from the Title and Text attributes in the level XML.
 */
using System;
using UnityEngine;
using System.Xml;

[Serializable]
public class Sign : Prop
{
	[SerializeField]
	public string Title;
	[SerializeField]
	public string Text;

	public Sign() {}

	public override bool IsAttackable() {
		return true;
	}

	public override bool IsBlocking() {
		return true;
	}

	public override bool Damage(int amount, Actor source) {
		UIManager.Instance.SignPanel.SetInfo(Title, Text);
		UIManager.Instance.ShowSignPanel();
		return false;
	}

	public override void LoadFromXml(ref XmlReader reader) {
		base.LoadFromXml(ref reader);
		Title = reader.GetAttribute("Title");
		Text = reader.GetAttribute("Text");
	}
}
