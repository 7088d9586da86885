// Stand-in for the NGUI widget kit: TweenState, the state of a tweened panel.
public enum TweenState
{
    TWEENDOWN,
}
