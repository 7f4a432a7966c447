/*
 * Easing curves that GAction.Ease selects to reshape an action's progress.
 */
namespace Fish
{
    public enum EaseType
    {
        Linear,
        QuadOut,
        CubicIn,
        CubicOut,
        BackOut,
    }
}
