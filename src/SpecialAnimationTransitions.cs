/// <summary>
/// A page-change animation other than the usual one.
/// </summary>
public enum SpecialAnimationTransitions
{
    None,
    BookTypeSwitch
}
