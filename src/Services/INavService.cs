using System;
using System.Threading.Tasks;
using drarolix.ViewModels;
using Xamarin.Forms;

namespace drarolix.Services
{
    /// <summary>
    /// Navigation is driven by view model type; the page that goes with it is resolved from that
    /// type.
    /// </summary>
    public interface INavService
    {
        Task GoBack();

        /// <summary>
        /// Callers can turn this off to block the menu's navigation (changes of the root page) while
        /// a form the member must finish is open.
        /// </summary>
        bool CanNavigate { get; set; }
        bool CanGoBack { get; }

        Page page { get;  }

        INavigation XamarinFormsNav { get; set; }

        /// <summary>
        /// TVM must derive from BaseViewModel.
        /// </summary>
        Task NavigateTo<TVM>() where TVM : BaseViewModel;

        /// <summary>
        /// The parameter is passed on to the view model at the destination.
        /// </summary>
        Task NavigateTo<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel;

        Task RemoveLastView();

        /// <summary>
        /// Clears the navigation history so the user cannot go back to earlier pages.
        /// </summary>
        Task ClearBackStack();

        Task NavigateToUri(Uri uri);

        /* Modales */
        Task NavigateModalTo<TVM>() where TVM : BaseViewModel;
        /// <summary>
        /// Like NavigateTo, but the page is pushed onto the modal stack.
        /// </summary>
        Task NavigateModalTo<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel;

        bool CanGoBackModal { get; }

        /// <summary>
        /// Raised when CanGoBackModal changes, so bound controls can update.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler CanGoBackModalChanged;
        Task GoBackModal();
        /// <summary>
        /// With fromModalStack set, the view model is taken from the modal stack instead of the
        /// navigation stack.
        /// </summary>
        T GetPreviousViewModelModal<T>(bool fromModalStack = false);

        /// <summary>
        /// Replaces the root page, with or without a parameter.
        /// </summary>
        Task ChangeRoot<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel;
        Task ChangeRoot<TVM>() where TVM : BaseViewModel;

        /// <summary>
        /// Raised when CanGoBack changes.
        /// </summary>
        event System.ComponentModel.PropertyChangedEventHandler CanGoBackChanged;
    }
}
