namespace drarolix.Models.Base
{
    /// <summary>
    /// Four token outcomes; Valid is zero, so an unset result reads as Valid.
    /// </summary>
    public enum TokenResult
    {
        Valid,
        Invalid,
        Cancel,
        EnrollmentMode
    }
}
