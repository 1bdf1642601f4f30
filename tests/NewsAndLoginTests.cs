/*
 * Drives the app from a cold start through a simulated phone. It covers the news carousel and
 * list, login validation, the remember-password prompt, token modes, password recovery,
 * fingerprint login, the store version check, log out and the about page. Tests seed the server
 * through a callback passed to StartAsync. They answer prompts by queueing strings on
 * PhonePlatform.Answers before the tap that raises them, and they read static state such as
 * Settings, SecureStorage, Launcher and the recorded alerts. Static flags a test changes,
 * fingerprint enrolment and manufacturer, are reset in finally blocks. Private helpers reach the
 * menu, the carousel and the login page, and compute a current token code.
 */
using System.Security.Cryptography;
using Com.OneSignal;
using drarolix.Helpers;
using drarolix.Models.Base;
using drarolix.ViewModels;
using drarolix.Views;
using FormsPlatform;
using Plugin.Fingerprint;
using Plugin.LatestVersion;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace drarolix.Tests
{
    /// <summary>News, login and its token modes, recovery, fingerprint, version check, log out, about.</summary>
    public class NewsAndLoginTests
    {
        /// <summary>
        /// A base32 secret that the token tests seed into the member's user. TokenCode derives the
        /// expected code from it.
        /// </summary>
        private const string TokenKey = "JBSWY3DPEHPK3PXP";

        [Fact]
        public async Task NewsCarousel_ShowsOrderedNewsTickerAndSocialButtons_OpensDetailAndLogin()
        {
            await using var phone = await Phone.StartAsync();
            var news = await Carousel(phone);

            // The news and the currency ticker load separately, so the test waits for both.
            await Phone.WaitFor(() => news.Items.Count == 2 && news.Currency != null, "the news and the ticker");
            // The carousel lists the two items with id 12 before 11, while the news page lists the
            // same two as 11, 12.
            Assert.Equal(new[] { 12, 11 }, news.Items.Select(i => i.ID));
            Assert.EndsWith("api/News/GetCarouselNewsImage/3/12", news.Items[0].URLSource);
            Assert.Contains("Compra: ¢503.25 Venta: ¢509.80", news.Currency);
            Assert.True(news.LoginVisible);
            // The four social buttons appear in a fixed order, so index 3 below is the last of
            // them.
            Assert.Equal(new[] { "Facebook", "Chat", "Página Web", "WhatsApp" }, news.SocialNetworks.Select(s => s.Name));
            await Phone.Tap(news.SocialNetworks[3].Action);
            // The button's action goes through the Launcher, which records each URI it opens.
            await Phone.WaitFor(() => Launcher.Opened.Any(u => u.Scheme == "whatsapp" && u.Query == "?phone=50688887777"), "WhatsApp opened");

            // NewsTapCommand takes the news id as its parameter.
            await Phone.Tap(news.NewsTapCommand, 12);
            var detail = await phone.Shows<NewsItemDetailPage>();
            Assert.Equal("Nuevas tasas de ahorro navideño", ((DetailNewsViewModel)detail.BindingContext).News.ERPApplicationNews_Title);

            await Phone.Tap(news.LoginCommand);
            await phone.Shows<LoginPage>();
        }

        [Fact]
        public async Task NewsCarousel_BadLinkUnknownNewsAndSignedIn()
        {
            // The seed replaces the web page parameter with text that is not a link.
            await using var phone = await Phone.StartAsync(seed: s => s.Parameters.Single(p => p.Parameter_KeyWord == "Parameters_WebPage").Parameter_Value = "no es un enlace");
            var news = await Carousel(phone);

            await Phone.Tap(news.SocialNetworks.Single(s => s.Name == "Página Web").Action);
            // An unusable link gives an alert instead of opening anything.
            await Phone.Alert("No se pudo abrir Página WEB");
            await Phone.Tap(news.NewsTapCommand, 99);
            // An id that is not among the loaded news gives an alert rather than an empty detail
            // page.
            await Phone.Alert("La noticia no existe.");

            await phone.SignInAsync();
            // MenuCommand takes the name of the target view model as its parameter.
            await Phone.Tap(Menu(phone).MenuCommand, nameof(NewsCarouselViewModel));
            news = await Carousel(phone);
            // Once signed in, the carousel hides its login button.
            Assert.False(news.LoginVisible);
        }

        [Fact]
        public async Task NewsList_FromTheMenuSplitsCarouselAndList_TapAndViewOpenTheDetail()
        {
            await using var phone = await Phone.StartAsync();
            await phone.Shows<NewsCarouselPage>();
            await Phone.Tap(Menu(phone).MenuCommand, nameof(NewsViewModel));
            var page = await phone.Shows<NewsPage>();
            var news = (NewsViewModel)page.BindingContext;
            await Phone.WaitFor(() => news.IsLoaded, "the news");

            // The page splits the news, with 11 and 12 in the carousel section and 13 alone in the
            // list.
            Assert.Equal(new[] { 11, 12 }, news.CarouselNews.Select(n => n.APP_ERPApplicationNews_Id));
            Assert.Equal(13, news.ListNews.Single().APP_ERPApplicationNews_Id);
            // The first carousel item is preselected, so ViewCommand can open a detail without a
            // prior tap.
            Assert.Same(news.CarouselNews[0], news.NewsSelected);
            await Phone.Tap(news.ViewCommand);
            var detail = await phone.Shows<NewsItemDetailPage>();
            Assert.Equal(11, ((DetailNewsViewModel)detail.BindingContext).News.APP_ERPApplicationNews_Id);
            await Phone.Tap(news.NewsTapCommand, news.ListNews[0]);
            // The current page is polled because navigation to the list item's detail is
            // asynchronous.
            await Phone.WaitFor(() => (phone.Current.BindingContext as DetailNewsViewModel)?.News.APP_ERPApplicationNews_Id == 13, "the list item's detail");

            // With the backend stopped, opening the news page again ends in the generic error
            // alert.
            await phone.StopBackendAsync();
            await Phone.Tap(Menu(phone).MenuCommand, nameof(NewsViewModel));
            await Phone.Alert("Ocurrió un problema realizando la operación");
        }

        [Fact]
        public async Task Login_KeepsTheSessionAsksToRememberAndShowsHome()
        {
            await using var phone = await Phone.StartAsync();

            // "Sí" is the queued answer to the remember-password prompt.
            await phone.SignInAsync("Sí");

            // Sign-in stores the token, customer id and last user name in Settings. Answering yes
            // sets RememberPassword to "1", keeps the password in SecureStorage and tags the push
            // client with the customer id.
            Assert.False(string.IsNullOrEmpty(Settings.ApiAuthToken));
            Assert.Equal(1001, Settings.ApiCustomerID);
            Assert.Equal("mrojas", Settings.LastUserName);
            Assert.Equal("1", Settings.RememberPassword);
            Assert.Equal("Ahorro#2026", await SecureStorage.GetAsync("Password"));
            Assert.Equal("1001", OneSignal.Current.Tags["CUSTOMERID"]);
            Assert.Contains(PhonePlatform.Alerts, a => a.Title == "¿Desea recordar su contraseña?");
            // After sign-in, the menu switches to the signed-in items.
            Assert.Contains(Menu(phone).MenuItems, i => i.Name == "Cerrar Sesión");
        }

        [Fact]
        public async Task Login_ValidatesFieldsAndShowsTheServerRefusal()
        {
            await using var phone = await Phone.StartAsync();
            var login = await OpenLogin(phone);

            // An empty form fails both required checks.
            await Phone.Tap(login.LoginCommand);
            Assert.Equal("Nombre de Usuario Requerido", login.UserName.Errors[0]);
            Assert.Equal("Contraseña Requerida", login.Password.Errors[0]);

            await Login(login, "mrojas", "incorrecta");
            await Phone.Alert("Usuario o contraseña incorrectos.");
            // A refused login leaves no session token behind.
            Assert.True(string.IsNullOrEmpty(Settings.ApiAuthToken));
        }

        [Fact]
        public async Task Login_PendingCampaignOrExpiredPassword_GoesToTheirPages()
        {
            // Each case gets its own phone in a separate using block, so the two seeds never meet.
            await using (var phone = await Phone.StartAsync(seed: s => s.Members[0].PendingCampaign = new CustomerUpdateCampaignDefinition()))
            {
                // With a pending campaign, login leads to the update form. "No" answers the
                // remember prompt.
                await Login(await OpenLogin(phone), "mrojas", "Ahorro#2026", "No");
                await phone.Shows<TabbedFormInformationPage>();
            }
            await using (var phone = await Phone.StartAsync(seed: s => s.Members[0].User.ExpiredPassword = true))
            {
                // No answer is queued here, because an expired password leads to the
                // change-password page without the remember prompt, as the next check confirms.
                await Login(await OpenLogin(phone), "mrojas", "Ahorro#2026");
                await phone.Shows<ChangePasswordPage>();
                Assert.DoesNotContain(PhonePlatform.Alerts, a => a.Title == "¿Desea recordar su contraseña?");
            }
        }

        /// <summary>
        /// Each row gives the token mode, the member's secret key (null for none), the answer to
        /// the token prompt ("valid" means the current code computed from the key) and the page
        /// expected at the end.
        /// </summary>
        [Theory]
        [InlineData("Required", null, null, typeof(TokenActivationPage))]
        [InlineData("Required", TokenKey, "valid", typeof(HomePage))]
        [InlineData("Required", TokenKey, "000000", typeof(NewsCarouselPage))]
        [InlineData("Optional", null, null, typeof(HomePage))]
        [InlineData("Optional", TokenKey, null, typeof(NewsCarouselPage))]
        public async Task Login_TokenModes(string mode, string key, string code, Type page)
        {
            await using var phone = await Phone.StartAsync(seed: s =>
            {
                // Both parameters are added to the seed, and only the mode changes from row to
                // row.
                s.Parameters.Add(new APP_Parameter { Parameter_KeyWord = "Parameters_TokenMode", Parameter_Value = mode });
                s.Parameters.Add(new APP_Parameter { Parameter_KeyWord = "Parameters_RequireTokenLogin", Parameter_Value = "1" });
                s.Members[0].User.TFA_SecretKey = key;
            });
            var login = await OpenLogin(phone);
            if (key != null)
                PhonePlatform.Answers.Enqueue(code == "valid" ? TokenCode(key) : code);

            await Login(login, "mrojas", "Ahorro#2026", "No");

            await Phone.WaitFor(() => phone.Current?.GetType() == page, page.Name);
            // A session token remains exactly when login does not end back on the carousel, as
            // with a wrong code or a null answer.
            Assert.Equal(page == typeof(NewsCarouselPage), string.IsNullOrEmpty(Settings.ApiAuthToken));
            // The token prompt appears exactly when the member has a key.
            Assert.Equal(key != null, PhonePlatform.Alerts.Any(a => a.Title == "Token"));
        }

        [Fact]
        public async Task RecoverPassword_NeedsTheUserNameAndShowsTheServerAnswer()
        {
            await using var phone = await Phone.StartAsync();
            var login = await OpenLogin(phone);

            // Recovery needs the user name and reuses the login form's required-field error.
            await Phone.Tap(login.RecoverPasswordCommand);
            Assert.Equal("Nombre de Usuario Requerido", login.UserName.Errors[0]);

            await Device.InvokeOnMainThreadAsync(() => login.UserName.Value = "mrojas");
            await Phone.Tap(login.RecoverPasswordCommand);
            await Phone.Alert("Se envió una contraseña temporal a mrojas@correo.example.");
            await Device.InvokeOnMainThreadAsync(() => login.UserName.Value = "nadie");
            await Phone.Tap(login.RecoverPasswordCommand);
            // An unknown user name gets the server's refusal, shown as an alert.
            await Phone.Alert("El usuario no existe.");
        }

        [Fact]
        public async Task FingerprintLogin_UsesTheStoredPasswordOrShowsTheSensorError()
        {
            await using var phone = await Phone.StartAsync();
            // Enrolment is static, so the finally block unenrols even if an assertion fails.
            CrossFingerprint.Enrol();
            try
            {
                await phone.SignInAsync();
                // Logging out keeps the last user name for the next login.
                await Phone.Tap(Menu(phone).MenuCommand, nameof(LogOutViewModel));
                await phone.Shows<NewsCarouselPage>();
                var login = await OpenLogin(phone);
                // The fingerprint button appears after the login page checks enrolment, so it is
                // polled.
                await Phone.WaitFor(() => login.isVisibleFingerPrint, "the fingerprint button");
                Assert.Equal("mrojas", login.UserName.Value);
                Assert.True(string.IsNullOrEmpty(login.Password.Value));

                // Fingerprint login succeeds while the password field stays empty.
                await Phone.Tap(login.FingerPrintLoginCommand);
                await phone.Shows<HomePage>();
                Assert.False(string.IsNullOrEmpty(Settings.ApiAuthToken));

                CrossFingerprint.Unenrol();
                await Phone.Tap(login.FingerPrintLoginCommand);
                // With no finger enrolled, the sensor's error text is shown as an alert.
                await Phone.Alert("No fingerprint is enrolled");
            }
            finally
            {
                CrossFingerprint.Unenrol();
            }
        }

        [Fact]
        public async Task VersionCheck_ANewerServerVersionSendsToTheStore()
        {
            await using var phone = await Phone.StartAsync(seed: s => s.Version.ServerApplicationVersion_Code = "2.0.0");
            // The store-opened counter is static, so its value before the test is recorded and
            // exactly one more opening is expected.
            var opened = CrossLatestVersion.StoreOpenedCount;

            var login = await OpenLogin(phone);

            await Phone.Alert("Hay una nueva versión de esta aplicación disponible.");
            await Phone.WaitFor(() => CrossLatestVersion.StoreOpenedCount == opened + 1, "the store");
            Assert.Null(login.UserName.Value);
        }

        [Fact]
        public async Task VersionCheck_OnHuaweiOpensTheParameterLinkOrTellsToDownload()
        {
            // The manufacturer is static device info that changes which store path the version
            // check takes, and the finally block resets it.
            DeviceInfo.Manufacturer = "HUAWEI";
            try
            {
                // With the store link parameter present, a newer server version opens that link.
                await using (var phone = await Phone.StartAsync(seed: s =>
                {
                    s.Version.ServerApplicationVersion_Code = "2.0.0";
                    s.Parameters.Add(new APP_Parameter { Parameter_KeyWord = "Parameters_App_Huawei_URI", Parameter_Value = "https://appgallery.example/cooperativa" });
                }))
                {
                    await OpenLogin(phone);
                    await Phone.WaitFor(() => Launcher.Opened.Any(u => u.Host == "appgallery.example"), "the HUAWEI store link");
                }
                // Without that parameter, the user is told to download the app, with the installed
                // version in the text.
                await using (var phone = await Phone.StartAsync(seed: s => s.Version.ServerApplicationVersion_Code = "2.0.0"))
                {
                    await OpenLogin(phone);
                    await Phone.Alert("descargue Gestione+ Versión: 1.0.0");
                }
            }
            finally
            {
                DeviceInfo.Manufacturer = "Generic";
            }
        }

        [Fact]
        public async Task LogOut_ClearsTheSessionAndShowsTheCarouselWithLogin()
        {
            await using var phone = await Phone.StartAsync();
            await phone.SignInAsync();

            await Phone.Tap(Menu(phone).MenuCommand, nameof(LogOutViewModel));

            var news = await Carousel(phone);
            // The log-out page is shown on the way back to the carousel.
            Assert.Contains(PhonePlatform.Shown, p => p is LogOutPage);
            Assert.True(news.LoginVisible);
            Assert.True(string.IsNullOrEmpty(Settings.ApiAuthToken));
            // The customer id returns to 0 along with the cleared token.
            Assert.Equal(0, Settings.ApiCustomerID);
            await Phone.WaitFor(() => Menu(phone).MenuItems.Any(i => i.Name == "Iniciar Sesión"), "the guest menu");
            // Log out leaves no popup open.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public async Task About_ShowsTheApiAddressAfterTwentyTaps_ReloadStartsOver()
        {
            await using var phone = await Phone.StartAsync();
            await phone.Shows<NewsCarouselPage>();
            await Phone.Tap(Menu(phone).MenuCommand, nameof(AboutViewModel));
            var about = (AboutViewModel)(await phone.Shows<AboutPage>()).BindingContext;

            // Nineteen taps leave the API address hidden, and the twentieth reveals it.
            for (var i = 0; i < 19; i++)
                await Phone.Tap(about.EnableUrlVersionCommand);
            Assert.False(about.ApiUrlIsVisible);
            await Phone.Tap(about.EnableUrlVersionCommand);
            Assert.True(about.ApiUrlIsVisible);
            Assert.Equal(phone.Server.Address, about.ApiUrl);

            // The current main page is kept so the reload can be detected by its replacement.
            var before = phone.App.MainPage;
            await Phone.Tap(about.ReLoad);
            await Phone.WaitFor(() => phone.App.MainPage != before && phone.Current is NewsCarouselPage, "the loading started over");
            // SkipWhile drops the pages shown before the old main page, so the loading page must
            // have been shown after it.
            Assert.Contains(PhonePlatform.Shown.SkipWhile(p => p != before), p => p is LoadingParametersPage);
        }

        private static MainMasterDetailViewModel Menu(Phone phone)
        {
            // The cast throws if the main page's binding context is not the menu view model.
            return (MainMasterDetailViewModel)phone.App.MainPage.BindingContext;
        }

        private static async Task<NewsCarouselViewModel> Carousel(Phone phone)
        {
            var page = await phone.Shows<NewsCarouselPage>();
            // The binding context is polled because it can be set after the page appears.
            return await Phone.WaitFor(() => page.BindingContext as NewsCarouselViewModel, "the carousel's view model");
        }

        private static async Task<LoginViewModel> OpenLogin(Phone phone)
        {
            await Phone.Tap((await Carousel(phone)).LoginCommand);
            // Login is always reached through the carousel's login command.
            return (LoginViewModel)(await phone.Shows<LoginPage>()).BindingContext;
        }

        private static async Task Login(LoginViewModel login, string user, string password, string rememberPassword = null)
        {
            await Device.InvokeOnMainThreadAsync(() =>
            {
                login.UserName.Value = user;
                login.Password.Value = password;
            });
            // The answer is queued only when one is given, so logins without the remember prompt
            // leave no stray answer for later prompts.
            if (rememberPassword != null)
                PhonePlatform.Answers.Enqueue(rememberPassword);
            await Phone.Tap(login.LoginCommand);
        }

        // The current code of a time-based token (RFC 6238) over the base32 key, as the member's token app shows it.
        private static string TokenCode(string key)
        {
            // Each base32 character becomes its 5-bit index in the alphabet, for example 'A' to
            // 00000 and '7' to 11111. A 16-character key gives 80 bits.
            var bits = string.Concat(key.Select(c => Convert.ToString("ABCDEFGHIJKLMNOPQRSTUVWXYZ234567".IndexOf(c), 2).PadLeft(5, '0')));
            // The bits are cut into whole bytes, so 80 bits give 10 bytes and any remainder under
            // 8 bits is dropped.
            var secret = Enumerable.Range(0, bits.Length / 8).Select(i => Convert.ToByte(bits.Substring(i * 8, 8), 2)).ToArray();
            // The counter is the number of 30-second steps since the Unix epoch, held in 8 bytes.
            var counter = BitConverter.GetBytes(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30);
            // BitConverter uses host byte order, and reversing it gives big-endian order on a
            // little-endian host.
            Array.Reverse(counter);
            var hash = new HMACSHA1(secret).ComputeHash(counter);
            // The low 4 bits of the last byte of the 20-byte hash pick an offset from 0 to 15, so
            // offset + 3 stays inside the hash.
            var offset = hash[^1] & 0x0F;
            // The four bytes at the offset form a 31-bit number, with the top bit masked. Its
            // remainder modulo 1,000,000 is padded to six digits, so 42 becomes "000042".
            return ((((hash[offset] & 0x7F) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3]) % 1000000).ToString("D6");
        }
    }
}
