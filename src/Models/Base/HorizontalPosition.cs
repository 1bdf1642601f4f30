namespace drarolix.Models.Base
{
    /// <summary>
    /// Three horizontal positions; Left is first and therefore the default value.
    /// </summary>
    public enum HorizontalPosition
    {
        Left,
        Center,
        Right
    }
}
