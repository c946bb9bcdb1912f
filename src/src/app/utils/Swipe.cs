/*
 * A swipe direction, or NotDetected when no swipe was found.
 */
namespace src.app.utils
{
    public enum Swipe
    {
        NotDetected,
        Up,
        Down,
        Left,
        Right
    }
}
