namespace drarolix.Controllers
{
    /// <summary>
    /// The share of the page height that one form element (a button or a field) takes.
    /// </summary>
    public static class ElementScreenController
    {
        public const double EhProportion = 0.07;
    }
}
