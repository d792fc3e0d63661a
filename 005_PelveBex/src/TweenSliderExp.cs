/*
 * Animates a UISlider through a value whose integer part counts levels and whose fractional part
 * is what the slider shows. Each update interpolates from `from` to `to` by the tween factor, and
 * `levelUp` fires whenever the integer part changes. `saveLevel` carries the last level across
 * tweens, so `Begin` can resume from the shown position.
 */
using UnityEngine;

public class TweenSliderExp : UITweener
{
    private int saveLevel;

    public delegate void LevelUpEvent(float levelPercent);

    public float from;
    private UISlider _slider;
    private bool IsInit = false;
    public LevelUpEvent levelUp;

    public float to = 1f;

    public UISlider slider
    {
        get
        {
            return this._slider;
        }
        private set
        {
            this._slider = value;
        }
    }

    public float value
    {
        get
        {
            return this._slider.value;
        }
        set
        {
            this._slider.value = value;
        }
    }

    private void OnEnable()
    {
        IsInit = false;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (this.slider == null)
        {
            this.slider = base.GetComponent<UISlider>();
        }

        if (!IsInit)
        {
            IsInit = true;
            // Reset on each enable, so level changes are counted from floor(from) of the new run.
            saveLevel = Mathf.FloorToInt(from);
        }

        float sliderValue = Mathf.Lerp(from, to, factor);
        // Fires once per frame even if several levels are crossed. For example, from 1.5 to 3.2
        // reaching 2.1 gives floor 2 ≠ 1, so `levelUp(2.1)` runs and the slider shows 0.1.
        if (saveLevel != Mathf.FloorToInt(sliderValue))
        {
            saveLevel = Mathf.FloorToInt(sliderValue);
            if (levelUp != null)
            {
                levelUp(sliderValue);
            }
        }

        this.slider.value = sliderValue % 1f;
    }

    public static TweenSliderExp Begin(GameObject go, float duration, float value)
    {
        TweenSliderExp tweenSliderExp = UITweener.Begin<TweenSliderExp>(go, duration);
        // Resumes at the shown point: saveLevel 2 with the slider at 0.4 gives from = 2.4.
        tweenSliderExp.from = tweenSliderExp.saveLevel + tweenSliderExp.value;
        tweenSliderExp.to = value;
        // A zero or negative duration jumps straight to the end value and stops the tween.
        if (duration <= 0f)
        {
            tweenSliderExp.Sample(1f, true);
            tweenSliderExp.enabled = false;
        }
        return tweenSliderExp;
    }

    private void Awake()
    {
        this.slider = base.GetComponent<UISlider>();
    }
}
