using UnityEngine;

/// <summary>
/// Base for wave modes; the enemy controller calls WaveCleared when a wave's kill target is met.
/// </summary>
public class WaveParent : MonoBehaviour
{
	public Enemy_Controller eController;
    protected int curWave;

	// Start is called before the first frame update
	private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public virtual void WaveCleared()
    {
        
    }
}
