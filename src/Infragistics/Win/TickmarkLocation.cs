/*
 * Lists tick mark placements, with explicit values pinning each number and Default being zero.
 */
namespace Infragistics.Win
{
    public enum TickmarkLocation
    {
        Default = 0,
        Both = 1,
        BottomOrRight = 2,
        Center = 3,
        Left = 4,
        LeftAndRight = 5,
        Right = 6,
        Top = 7,
        TopAndBottom = 8,
        TopOrLeft = 9,
    }
}
