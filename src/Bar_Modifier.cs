/*
 * Drives a UI bar that shrinks along x as its value drops and refills over time after a delay.
 * Update first classifies the state with UpdateStatus, counts down the refill delay, and then
 * refills through AlterBar. AlterBar clamps the value to 0..value_norm, rescales the transform,
 * updates the counter text and picks a color by fill ratio. Draining to zero enters empty_refill,
 * which brings a longer delay, a refill rate scaled by empty_refill_multiplier and the refill
 * color. That state lasts until the bar is full again, when the recharge clip plays if an
 * AudioSource is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar_Modifier : MonoBehaviour {
    public AudioClip a_recharge;

    private enum BarStatus { none, full, still, refill, empty, empty_refill };
    /// <summary>
    /// Starts as full so that the recharge sound does not play on the first frame, when Start has
    /// already filled the bar.
    /// </summary>
    private BarStatus my_status = BarStatus.full;
    /// <summary>
    /// Scales refill_value while in empty_refill; for example, 2.0 doubles the refill speed after a
    /// full drain.
    /// </summary>
    public float empty_refill_multiplier = 1.0f;
    /// <summary>
    /// Scales refill_buffer into the delay that follows a drain to zero.
    /// </summary>
    public float empty_buffer_multiplier = 1.0f;
    // For normal use
    public float value_norm;            // The max value available
    private float value_cur;            // The current value held
    public float refill_value;          // Value to refill per second
    public float refill_buffer;         // Time delay before refilling the bar.
    /// <summary>
    /// Counts down each frame, and refilling happens only at or below zero; it is reset by any
    /// drain and held at refill_buffer while full.
    /// </summary>
    private float refill_buffer_cur;

    // For graphical representation
    private Color full_color;
    public Color refill_color;
    public Color nearfull_color;
    public Color topQ_color;
    public Color midQ_color;
    public Color lowQ_color;

    // For display
    public Text text_counter;
    private Color text_oldColor;

    // Transform Stuff
    private Vector3 starting_size;
    private Transform my_transform;

	// Use this for initialization
	void Start () {
        if (text_counter)
            text_oldColor = text_counter.color;

        my_transform = this.gameObject.GetComponent<Transform>();
        // This x scale is the full-bar width, which AlterBar multiplies by value_cur / value_norm.
        starting_size = my_transform.localScale;

        value_cur = value_norm;
        refill_buffer_cur = 0.0f;
        // The Image's starting color is used as the color of a full bar.
        full_color = this.gameObject.GetComponent<Image>().color;
	}
	
	// Update is called once per frame
	void Update () {
        UpdateStatus();
        // The countdown may go negative, and any value at or below zero allows refilling.
        refill_buffer_cur -= Time.deltaTime;
        if (refill_buffer_cur <= 0.0f)
        {
            if (isEmptyRefilling())
            {
                AlterBar(refill_value * empty_refill_multiplier * Time.deltaTime);
            }
            else AlterBar(refill_value * Time.deltaTime);
        }

	}


    private void UpdateStatus()
    {
        if (value_cur >= value_norm)
        {
            // The clip plays only on the change into full, not on every frame the bar stays full.
            if(my_status != BarStatus.full && this.GetComponent<AudioSource>())
            {
                this.GetComponent<AudioSource>().clip = a_recharge;
                this.GetComponent<AudioSource>().Play();
            }
            my_status = BarStatus.full;
            refill_buffer_cur = refill_buffer;
        }
        else if (isEmptyRefilling() == true)
        {
        }
        else
        {
            // empty_refill is kept until the bar is full; otherwise the state is rebuilt each
            // frame, and later checks override earlier ones, so empty wins over still.
            my_status = BarStatus.none;

            if (refill_buffer_cur > 0 || refill_value <= 0)
                my_status = BarStatus.still;
            if (value_cur <= 0)
                my_status = BarStatus.empty;
            if (my_status == BarStatus.none)
                my_status = BarStatus.refill;
        }
    }

    //sets a new max to values provided
    //use only when master bar is reset
    public void SetValues(float new_norm, float new_cur)
    {
        value_norm = new_norm;
        value_cur = new_norm;
        my_status = BarStatus.still;
        // value_cur is first set to the new max and then lowered by the gap, so the negative path
        // runs; for example, norm 100 and cur 40 alter by -60, which restarts the delay, and a
        // new_cur of 0 enters the empty state.
        AlterBar(-(new_norm - new_cur));
    }
    public float GetCur()
    {
        return value_cur;
    }
    public float GetNorm()
    {
        return value_norm;
    }

    public bool isEmptyRefilling()
    {
        if (my_status == BarStatus.empty_refill)
            return true;
        return false;
    }

    public void AlterBar(float alteration)
    {
        // Clamped to 0..value_norm; for example, 90 + 25 with a value_norm of 100 gives 100.
        value_cur += alteration;
        if (value_cur > value_norm)
            value_cur = value_norm;
        else if (value_cur < 0.0f)
            value_cur = 0.0f;

        // The bar is collapsing faster
        if (alteration < 0.0f)
        {
            // Special empty event
            if (value_cur == 0.0f)
            {
                // Take longer to refill
                refill_buffer_cur = refill_buffer * empty_buffer_multiplier;
                // Only a negative change that lands exactly on zero after clamping starts the
                // empty state.
                my_status = BarStatus.empty_refill;
                this.gameObject.GetComponent<Image>().color = refill_color;
                if (text_counter)
                    text_counter.color = refill_color;
            }
            else refill_buffer_cur = refill_buffer;
        }
        
        if (text_counter)
            text_counter.text = ((int)value_cur).ToString();

        float ratio = value_cur / value_norm;
        float newScale = starting_size.x * ratio;

        my_transform.localScale = new Vector3(newScale, starting_size.y, starting_size.z);

        // Bands: at or below 0.25 low, at or below 0.5 mid, at or below 0.75 top, above that
        // near-full, and exactly 1 full; 60 of 100 gives 0.6 and topQ_color. During empty_refill
        // none of these apply until ratio reaches 1, so the refill tint stays.
        if (ratio <= 0.75 && my_status != BarStatus.empty_refill)
        {
            if (ratio <= 0.5)
            {
                if (ratio <= 0.25)
                    this.gameObject.GetComponent<Image>().color = lowQ_color;
                else this.gameObject.GetComponent<Image>().color = midQ_color;
            }
            else this.gameObject.GetComponent<Image>().color = topQ_color;
        }

        else if (ratio == 1.0f)
        {
            // Reaching exactly full restores the full color and the text's original color, which
            // ends the refill tint.
            this.gameObject.GetComponent<Image>().color = full_color;
            if (text_counter)
                text_counter.color = text_oldColor;
        }
        else if (my_status != BarStatus.empty_refill)
            this.gameObject.GetComponent<Image>().color = nearfull_color;

    }
    public float getCurValue() {

        return value_cur;
    }
}
