namespace drarolix.Models.Base
{
    /// <summary>
    /// Two promotion operations; GetCustomerPromotions is zero and so the default value.
    /// </summary>
    public enum PromotionAction
    {
        GetCustomerPromotions,
        GetPromotionDetail
    }
}
