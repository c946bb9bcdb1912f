namespace Assets.Main.EditorAtributes
{
    /// <summary>Marks a component whose inspector shows its [ShowAsButton] methods.</summary>
    public interface IInspectable
    {
    }
}
