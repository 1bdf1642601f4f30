// Stand-in for the cooperative's back end: the calls of the start, the news, the login and the
// member's session.
using drarolix.Models.Base;
using drarolix.Models.Request;
using drarolix.Models.Response;

namespace Backend
{
    /// <summary>A member of the cooperative with the login that opens the app's session.</summary>
    public class Member
    {
        public int CustomerId { get; set; }

        public string Password { get; set; }

        public UserData User { get; set; }

        /// <summary>The update campaign the member has yet to answer, if any.</summary>
        public CustomerUpdateCampaignDefinition PendingCampaign { get; set; }
    }

    public partial class Server
    {
        public AppVersion Version { get; } = new AppVersion
        {
            APP_ServerApplicationVersion_Id = 3,
            ServerApplicationVersion_Name = "Cooperativa de Ahorro",
            ServerApplicationVersion_Code = "1.0.0",
            ServerApplicationVersion_IsApproved = 1,
            ServerApplicationVersion_RequestLatestVersion = 1,
        };

        public List<APP_Parameter> Parameters { get; } = new List<APP_Parameter>
        {
            new APP_Parameter { Parameter_KeyWord = "Parameters_FacebookPage", Parameter_Value = "104512398765432" },
            new APP_Parameter { Parameter_KeyWord = "Parameters_WebChatPage", Parameter_Value = "https://chat.example/cooperativa" },
            new APP_Parameter { Parameter_KeyWord = "Parameters_WebPage", Parameter_Value = "https://www.example/cooperativa" },
            new APP_Parameter { Parameter_KeyWord = "Parameters_WhatsAppNumber", Parameter_Value = "50688887777" },
            new APP_Parameter { Parameter_KeyWord = "Parameters_RememberPasswordAllowed", Parameter_Value = "1" },
        };

        public List<NewsItem> News { get; } = new List<NewsItem>
        {
            new NewsItem { APP_ERPApplicationNews_Id = 11, ERPApplicationNews_Title = "Asamblea anual de asociados", ERPClientApplicationNews_Order = 2, ERPClientApplicationNews_ShowInCarrousel = 1, ERPClientApplicationNews_From = new DateTime(2026, 12, 1), ERPClientApplicationNews_To = new DateTime(2026, 12, 31) },
            new NewsItem { APP_ERPApplicationNews_Id = 12, ERPApplicationNews_Title = "Nuevas tasas de ahorro navideño", ERPClientApplicationNews_Order = 1, ERPClientApplicationNews_ShowInCarrousel = 1, ERPClientApplicationNews_From = new DateTime(2026, 12, 1), ERPClientApplicationNews_To = new DateTime(2027, 1, 15) },
            new NewsItem { APP_ERPApplicationNews_Id = 13, ERPApplicationNews_Title = "Horario de fin de año", ERPClientApplicationNews_Order = 3, ERPClientApplicationNews_ShowInCarrousel = 0, ERPClientApplicationNews_From = new DateTime(2026, 12, 20), ERPClientApplicationNews_To = new DateTime(2027, 1, 5) },
        };

        public CurrencyExchangeResponse Exchange { get; } = new CurrencyExchangeResponse { BuyDollar = 503.25m, SellDollar = 509.80m };

        /// <summary>False while the service is down for maintenance.</summary>
        public bool Online { get; set; } = true;

        public List<Member> Members { get; } = new List<Member>
        {
            new Member
            {
                CustomerId = 1001,
                Password = "Ahorro#2026",
                User = new UserData { UserID = 7, LoginName = "mrojas", UserName = "María Rojas Solano", Email = "mrojas@correo.example" },
            },
        };

        [Open]
        public AppInfoResponse GetAppParameters(BaseRequest request)
        {
            return Ok(new AppInfoResponse
            {
                AppInfo = new AppInfo { ServerApplicationInfo_UseGenericApp = 0, AppParams = Parameters },
                AppVersionInfo = new AppVersion
                {
                    APP_ServerApplicationVersion_Id = Version.APP_ServerApplicationVersion_Id,
                    ServerApplicationVersion_Name = Version.ServerApplicationVersion_Name,
                    ServerApplicationVersion_Code = Version.ServerApplicationVersion_Code,
                    ServerApplicationVersion_IsApproved = Version.ServerApplicationVersion_IsApproved,
                    ServerApplicationVersion_RequestLatestVersion = Version.ServerApplicationVersion_RequestLatestVersion,
                    ServerApplicationVersion_RestApiURL = Address,
                },
            });
        }

        [Open]
        public AppStatusResponse CheckOnlineStatus(BaseRequest request)
        {
            return Ok(new AppStatusResponse { IsOnline = Online, OnlineDate = DateTime.Today.AddDays(1).AddHours(6) });
        }

        [Open]
        public NewsResponse GetNews(BaseRequest request)
        {
            return Ok(new NewsResponse { News = News.ToList() });
        }

        [Open]
        public NewsResponse GetCarouselNews(BaseRequest request)
        {
            return Ok(new NewsResponse { News = News.Where(n => n.ERPClientApplicationNews_ShowInCarrousel == 1).ToList() });
        }

        [Open]
        public NewsResponse GetNewsDetail(NewsAppRequest request)
        {
            var item = News.FirstOrDefault(n => n.APP_ERPApplicationNews_Id == request.News_Id);
            return item == null ? Fail<NewsResponse>("La noticia no existe.") : Ok(new NewsResponse { News = new List<NewsItem> { item } });
        }

        [Open]
        public CurrencyExchangeResponse GetCurrencyExchange(BaseRequest request)
        {
            return Ok(Exchange);
        }

        [Open]
        public LoginAppResponse DoLogin(LoginAppRequest request)
        {
            var missing = Missing<LoginAppResponse>(("Usuario", request.UserName), ("Contraseña", request.Password));
            if (missing != null)
            {
                return missing;
            }
            var member = Members.FirstOrDefault(m => string.Equals(m.User.LoginName, request.UserName, StringComparison.OrdinalIgnoreCase));
            if (member == null || member.Password != request.Password)
            {
                return Fail<LoginAppResponse>("Usuario o contraseña incorrectos.");
            }
            return Ok(new LoginAppResponse
            {
                AccessToken = OpenSession(member),
                CustomerId = member.CustomerId,
                CompanyShortName = "COOP",
                UserData = member.User,
            });
        }

        [Open]
        public BaseAppResponse RecoverPassword(LoginAppRequest request)
        {
            var member = Members.FirstOrDefault(m => string.Equals(m.User.LoginName, request.UserName, StringComparison.OrdinalIgnoreCase));
            if (member == null)
            {
                return Fail<BaseAppResponse>("El usuario no existe.");
            }
            var response = Ok(new BaseAppResponse());
            response.SessionTag.Message = $"Se envió una contraseña temporal a {member.User.Email}.";
            return response;
        }

        public CustomerUpdateCampaignAppResponse GetCustomerLastDateUpdate(CustomerUpdateCampaignAppRequest request)
        {
            return Ok(new CustomerUpdateCampaignAppResponse { CustomerUpdateCampaignData = Caller.PendingCampaign });
        }
    }
}
