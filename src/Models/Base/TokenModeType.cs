namespace drarolix.Models.Base
{
    /// <summary>
    /// Three levels of token requirement; None is zero and so the default.
    /// </summary>
    public enum TokenModeType
    {
        None,
        Optional,
        Required
    }
}
