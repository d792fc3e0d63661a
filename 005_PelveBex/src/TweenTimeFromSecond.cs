/*
 * Counts a UILabel between two whole numbers of seconds, showing each value as minutes:seconds
 * text. `curValue` keeps the last shown number, and `Begin` uses it as the start of the next tween
 * so chained calls continue without a jump.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TweenTimeFromSecond : UITweener
{
    public int from;
    private UILabel _label;
    private int curValue = 0;

    public int to;

    public UILabel label
    {
        get
        {
            return this._label;
        }
        private set
        {
            this._label = value;
        }
    }

    private void Awake()
    {
        this.label = base.GetComponent<UILabel>();
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (this.label == null)
        {
            this.label = base.GetComponent<UILabel>();
        }

        // Linear interpolation, floored. For example, from 120 to 0 at factor 0.25 gives 90, shown
        // as "1:30".
        curValue = Mathf.FloorToInt(from * (1 - factor) + to * factor);

        this.label.text = MakeIntToTime(curValue);
    }

    string MakeIntToTime(int second)
    {
        // Zero and negative values both show as "0:00".
        if (second <= 0)
        {
            return "0:00";
        }

        // Minutes are not padded and seconds always have two digits, so 75 gives "1:15".
        return string.Format("{0:0}:{1:00}", second / 60, second % 60);
    }

    public static TweenTimeFromSecond Begin(GameObject go, float duration, int value)
    {
        TweenTimeFromSecond tweenTimeFromSecond = UITweener.Begin<TweenTimeFromSecond>(go, duration);
        tweenTimeFromSecond.from = tweenTimeFromSecond.curValue;
        tweenTimeFromSecond.to = value;
        // A zero or negative duration shows the target at once and disables the tween.
        if (duration <= 0f)
        {
            tweenTimeFromSecond.Sample(1f, true);
            tweenTimeFromSecond.enabled = false;
        }
        return tweenTimeFromSecond;
    }
}
