/*
 * Serializable tutorial step: multi-line text plus the trigger string it uses.
 */
using UnityEngine;

[System.Serializable]
public struct TutorialScene
{
	[TextArea]
	public	string	text;
	
	public	string	trigger;
}
