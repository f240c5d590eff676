/*
 * Serializable settings for a particle burst: color, speed, lifetime, count, scale, parent flags.
 */
using UnityEngine;

[System.Serializable]
public struct ParticleBurstSettings
{
	public Color color;
	public float speed;
	public float lifetime;
	public short count;
	public float scale;
	public bool isChild;
	public bool useParentColor;
}
