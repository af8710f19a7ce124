/// <summary>
/// Contract for components that apply an animation state from one float value t.
/// </summary>
public interface IStateAnimator
{
    void SetTransform(float t);
}
