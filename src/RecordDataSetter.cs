/*
 * Once at start, copies the run statistics and the stored furthest wave into its Text fields,
 * shows highscore only for a new record, and then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordDataSetter : MonoBehaviour {

    public Text T_waveCur;
    public Text T_waveTop;
    public Text T_tens;
    public Text T_overload;
    public GameObject highscore;

    public int defaultFurthestWave = 5;

	// Use this for initialization
	void Start () {
        T_waveCur.text = RecordData.waveCur.ToString();
        // defaultFurthestWave is shown when the key has never been saved.
        T_waveTop.text = PlayerPrefs.GetInt("FurthestWave", defaultFurthestWave).ToString();
        T_tens.text = RecordData.totalTens.ToString();
        T_overload.text = RecordData.overloadsSurvived.ToString();
        highscore.SetActive(RecordData.newRecord);
        Destroy(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
