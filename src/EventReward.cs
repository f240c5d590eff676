/*
 * Serializable reward entry that RewardText displays when its event passes.
 */
using UnityEngine;

[System.Serializable]
public struct EventReward {
	public string text;
	public string myEvent;
	public int priority;
	public AudioClip audio;
	public Color color;
}
