/*
 * Pairs a buff with a number; the setter writes this.value because the field shares the setter's
 * value name.
 */
using UnityEngine;

public class SkillBuffObject {
	[SerializeField]
	private BuffObject buffObject;

	[SerializeField]
	private double value;

	public BuffObject BuffObject { get { return buffObject; } set { buffObject = value; } }
	public double Value { get { return value; } set { this.value = value; } }
}
