/*
 * Shows the highest-priority reward text whose event has passed, fading it in and out on two Text
 * components. Each frame Update counts the display timer down, advances the fade, and clears
 * everything when the timer runs out. It then scans rewardList, and a passing reward that outranks
 * the current one restarts the timer and fade and plays its clip on this object's AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RewardText : MonoBehaviour
{
	public Text textFront;
	public Text textBack;

	public float fadeTime;
	float curFade;

	bool active;
	bool fadeIn = true;

	public float textTime;
	float curTime;

	/// <summary>
	/// Zero means nothing is shown, and only a strictly higher priority replaces the current text,
	/// so rewards with priority 0 or less never display.
	/// </summary>
	int curPriority;

	public List<EventReward> rewardList;

	// Use this for initialization
	void Start() {
		textFront.text = string.Empty;
		textBack.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update() {
		curTime -= Time.deltaTime;

		if (active) {
			if (fadeIn) {
				curFade += Time.deltaTime;

				if (curFade < fadeTime) {
					textFront.color = new Color(textFront.color.r, textFront.color.g, textFront.color.b, curFade / fadeTime);
					textBack.color = new Color(textBack.color.r, textBack.color.g, textBack.color.b, curFade / fadeTime);
				}
				else {
					textFront.color = new Color(textFront.color.r, textFront.color.g, textFront.color.b, 1.0f);
					textBack.color = new Color(textBack.color.r, textBack.color.g, textBack.color.b, 1.0f);
					fadeIn = false;
					curFade = 0.0f;
				}
			}
			else if (curTime - fadeTime <= 0.0f) {
				curFade += Time.deltaTime;

				if (curFade < fadeTime) {
					textFront.color = new Color(textFront.color.r, textFront.color.g, textFront.color.b, 1.0f - curFade / fadeTime);
					textBack.color = new Color(textBack.color.r, textBack.color.g, textBack.color.b, 1.0f - curFade / fadeTime);
				}
				else {
					textFront.color = new Color(textFront.color.r, textFront.color.g, textFront.color.b, 0.0f);
					textBack.color = new Color(textBack.color.r, textBack.color.g, textBack.color.b, 0.0f);
					fadeIn = true;
					curFade = 0.0f;
					active = false;
				}
			}
		}

		if (curTime <= 0.0f) {
			textFront.text = string.Empty;
			textBack.text = string.Empty;
			curPriority = 0;
			active = false;
		}

		for (int i = 0; i < rewardList.Count; i++) {
			EventReward curReward = rewardList[i];
			if (EventManager.Pass(curReward.myEvent) && curReward.priority > curPriority) {
				curPriority = curReward.priority;
				curTime = textTime;
				curFade = 0.0f;
				active = true;
				textFront.text = curReward.text;
				textBack.text = curReward.text;
				textFront.color = new Color(curReward.color.r, curReward.color.g, curReward.color.b, 0.0f);
				// Only the front text takes the reward color; the back keeps its own RGB.
				textBack.color = new Color(textBack.color.r, textBack.color.g, textBack.color.b, 0.0f);

				if (curReward.audio) {
					GetComponent<AudioSource>().clip = curReward.audio;
					GetComponent<AudioSource>().Play();
				}
			}
		}
	}
}
