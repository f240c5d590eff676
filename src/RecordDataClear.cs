using UnityEngine;

public class RecordDataClear : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Awake clears totals before any Start-time reads this run.
        RecordData.waveCur = 0;
        RecordData.totalTens = 0;
        RecordData.overloadsSurvived = 0;
        RecordData.newRecord = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
