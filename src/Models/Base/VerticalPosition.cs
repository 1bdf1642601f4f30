namespace drarolix.Models.Base
{
    /// <summary>
    /// Two vertical positions; Top is zero and so the default value.
    /// </summary>
    public enum VerticalPosition
    {
        Top,
        Bottom
    }
}
