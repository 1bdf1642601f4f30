/*
 * Keeps a view model to page type map and drives the Xamarin.Forms navigation held in
 * XamarinFormsNav, which has to be set before any push or pop. Each push, pop or removal raises
 * both stack-change events so bindings to CanGoBack and CanGoBackModal refresh; root changes only
 * build the page into page and raise nothing. Navigation with a parameter checks at run time that
 * the view model takes exactly that parameter type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using drarolix.ViewModels;
using TinyIoC;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace drarolix.Services
{
    /// <summary>
    /// Navigates by view model type: the view model comes from the container, the page from the
    /// registered mapping, with the view model as its BindingContext; Init runs once it is shown.
    /// </summary>
    public class NavService : INavService
    {
        private readonly TinyIoCContainer _Container;
        /// <summary>
        /// View model type to page type; a second registration for the same view model replaces the
        /// first.
        /// </summary>
        private readonly Dictionary<Type, Type> _Map = new Dictionary<Type, Type>();

        public NavService(TinyIoCContainer container)
        {
            _Container = container;
        }

        public bool CanNavigate { get; set; }

        /// <summary>
        /// Holds the last root built by ChangeRoot; pushes do not touch it.
        /// </summary>
        public Page page { get; private set; }

        public INavigation XamarinFormsNav { get; set; }

        /// <summary>
        /// With no navigation set, the lifted comparison null &gt; 1 is false; a stack holding only
        /// the root also gives false.
        /// </summary>
        public bool CanGoBack => XamarinFormsNav?.NavigationStack.Count > 1;

        public bool CanGoBackModal => XamarinFormsNav?.ModalStack.Count > 0;

        public event PropertyChangedEventHandler CanGoBackChanged;

        public event PropertyChangedEventHandler CanGoBackModalChanged;

        public void RegisterViewMapping(Type viewModel, Type view)
        {
            _Map[viewModel] = view;
        }

        private Page CreatePage<TVM>(out TVM viewModel) where TVM : BaseViewModel
        {
            // Checked before resolving, so an unmapped view model throws without the container
            // building anything.
            if (!_Map.TryGetValue(typeof(TVM), out var pageType))
                throw new ArgumentException($"No page is mapped to {typeof(TVM).Name}.");
            viewModel = _Container.Resolve<TVM>();
            // The page type needs a public parameterless constructor for Activator to create it.
            var created = (Page)Activator.CreateInstance(pageType);
            created.BindingContext = viewModel;
            return created;
        }

        private async Task Show<TVM>(bool modal, Func<TVM, Task> init) where TVM : BaseViewModel
        {
            var created = CreatePage<TVM>(out var viewModel);
            if (modal)
                await XamarinFormsNav.PushModalAsync(created, true);
            else
                await XamarinFormsNav.PushAsync(created, true);
            // Events fire once the push has completed and before Init, so Init runs with the page
            // already shown, and the returned task ends only after Init.
            OnStacksChanged();
            await init(viewModel);
        }

        public Task NavigateTo<TVM>() where TVM : BaseViewModel => Show<TVM>(false, vm => vm.Init());

        public Task NavigateTo<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel => Show<TVM>(false, vm => Init(vm, parameter));

        public Task NavigateModalTo<TVM>() where TVM : BaseViewModel => Show<TVM>(true, vm => vm.Init());

        public Task NavigateModalTo<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel => Show<TVM>(true, vm => Init(vm, parameter));

        public Task ChangeRoot<TVM>() where TVM : BaseViewModel => SetRoot<TVM>(vm => vm.Init());

        public Task ChangeRoot<TVM, TParameter>(TParameter parameter) where TVM : BaseViewModel => SetRoot<TVM>(vm => Init(vm, parameter));

        /// <summary>
        /// Builds the new root page into <see cref="page"/>; the caller puts it in place.
        /// </summary>
        private async Task SetRoot<TVM>(Func<TVM, Task> init) where TVM : BaseViewModel
        {
            page = CreatePage<TVM>(out var viewModel);
            await init(viewModel);
        }

        private static Task Init<TParameter>(BaseViewModel viewModel, TParameter parameter)
        {
            // The match is on the exact generic type: a view model deriving from
            // BaseViewModel<object> rejects a string argument, because TParameter is inferred as
            // string and BaseViewModel<string> is a different class.
            if (viewModel is BaseViewModel<TParameter> typed)
                return typed.Init(parameter);
            throw new ArgumentException($"{viewModel.GetType().Name} takes no {typeof(TParameter).Name}.");
        }

        public async Task GoBack()
        {
            // Does nothing, and raises no event, when only the root is on the stack.
            if (CanGoBack)
            {
                await XamarinFormsNav.PopAsync(true);
                OnStacksChanged();
            }
        }

        public async Task GoBackModal()
        {
            // Does nothing, and raises no event, when no modal is open.
            if (CanGoBackModal)
            {
                await XamarinFormsNav.PopModalAsync(true);
                OnStacksChanged();
            }
        }

        public Task RemoveLastView()
        {
            var stack = XamarinFormsNav.NavigationStack;
            if (stack.Count > 1)
            {
                // Removes the page under the top one: for [A, B, C] it drops B, so going back from
                // C lands on A.
                XamarinFormsNav.RemovePage(stack[stack.Count - 2]);
                OnStacksChanged();
            }
            return Task.CompletedTask;
        }

        public Task ClearBackStack()
        {
            var stack = XamarinFormsNav.NavigationStack;
            // Snapshot with ToList because RemovePage changes the stack being walked; for [A, B,
            // C], A and B go and C stays, and the events fire even when nothing was removed.
            foreach (var old in stack.Take(stack.Count - 1).ToList())
                XamarinFormsNav.RemovePage(old);
            OnStacksChanged();
            return Task.CompletedTask;
        }

        public Task NavigateToUri(Uri uri)
        {
            return Launcher.OpenAsync(uri);
        }

        public T GetPreviousViewModelModal<T>(bool fromModalStack = false)
        {
            var stack = fromModalStack ? XamarinFormsNav.ModalStack : XamarinFormsNav.NavigationStack;
            // On the modal stack the top page is the modal showing now, so the previous one is
            // below it; on the navigation stack the top page is the one that opened the modal.
            var index = stack.Count - (fromModalStack ? 2 : 1);
            // Modal stack [M1, M2] gives M1's view model; navigation stack [A, B] gives B's. A
            // missing page or a BindingContext of another type yields default.
            return index >= 0 && stack[index].BindingContext is T viewModel ? viewModel : default;
        }

        private void OnStacksChanged()
        {
            // Both events are raised together whether or not either value changed.
            CanGoBackChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanGoBack)));
            CanGoBackModalChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanGoBackModal)));
        }
    }
}
