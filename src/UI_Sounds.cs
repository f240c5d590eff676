/*
 * Keeps one AudioSource in a static field, reachable from any code.
 */
using UnityEngine;

public static class UI_Sounds
{
	public	static	AudioSource	source;
}
