/*
 * Fills the given container with single prebuilt instances of the app services and the dialog
 * singleton, so each later resolve returns the same object.
 */
using System;
using Acr.UserDialogs;
using drarolix.DataBase;
using drarolix.Helpers;
using drarolix.Services;
using TinyIoC;

namespace drarolix.Modules
{
    /// <summary>
    /// Registers the app's services; the back end's first address comes from Settings.ApiUrl.
    /// </summary>
    public class draroLixCoreModule
    {
        public void Load(TinyIoCContainer tinyIoCContainer)
        {
            tinyIoCContainer.Register<IRequestsService, RequestsService>(new RequestsService());
            tinyIoCContainer.Register<IAnalyticsService, AnalyticsService>(new AnalyticsService());
            tinyIoCContainer.Register<IAuthService, AuthService>(new AuthService());
            tinyIoCContainer.Register<IPathService, PathService>(new PathService());
            tinyIoCContainer.Register<IUserDialogs>(UserDialogs.Instance);
            // The ApiDataService constructor resolves IRequestsService from App.Container, so that
            // must already be able to supply it when this line runs; Settings.ApiUrl is read once
            // here, and a later change only takes effect through BaseUri.
            tinyIoCContainer.Register<IApiDataService, ApiDataService>(new ApiDataService(new Uri(Settings.ApiUrl)));
        }
    }
}
