namespace drarolix.Models.Base
{
    /// <summary>
    /// Common part of every request: an optional id and the caller's session tag.
    /// </summary>
    public class BaseRequest
    {
        public int ID { get; set; }
        public BaseCallInfo SessionTag { get; set; } = new BaseCallInfo();
    }
}
