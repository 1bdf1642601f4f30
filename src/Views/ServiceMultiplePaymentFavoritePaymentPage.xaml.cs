/*
 * A Xamarin.Forms page that hosts a favorite or multiple-payment form bound to a
 * ServiceMultiplePaymentFavoritePaymentViewModel and chooses what to submit from a numeric
 * OperationType. The parameterized constructor stores the operation type, binds the view model,
 * builds its own back button and attaches validation behaviors to the account, amount and loan
 * inputs. FormChecking runs the checks for the current operation. Some failures return early after
 * clearing IsBusy, and the rest reach a switch, queued on the main thread, that runs the matching
 * view model command or method. InsertGenericMultiplePaymentsBlock either validates and opens a
 * success page for operation 0, or draws a four-column summary grid of the selected items. Both
 * form methods cast BindingContext to the view model without a null check, so they expect the
 * parameterized constructor to have run.
 */
using drarolix.Helpers.Behaviors;
using drarolix.Models.Base;
using drarolix.Services;
using drarolix.ViewModels;
using drarolix.Views.Renderers;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace drarolix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceMultiplePaymentFavoritePaymentPage : GradientContentPage
    {
        /// <summary>
        /// Multiple Payment Controller
        /// </summary>        
        public ServiceMultiplePaymentFavoritePaymentPage()
        {
            // Only builds the XAML tree: no binding context, operation type, back button or
            // validation behaviors are set, and OnClose is the only handler here that tolerates
            // the missing binding context.
            InitializeComponent();
        }

        /// <summary>
        /// Binding the ViewModel
        /// </summary>
        /// <param name="POperationType"></param>
        /// <param name="model"></param>
        public ServiceMultiplePaymentFavoritePaymentPage(short POperationType, ServiceMultiplePaymentFavoritePaymentViewModel model)
        {
            InitializeComponent();

            // Any exception while binding or building controls is caught and shown as a connection
            // error, so a failed setup still leaves a constructed page.
            try
            {
                // Set first because every later branch in FormChecking and
                // InsertGenericMultiplePaymentsBlock switches on this value, which the code
                // handles for 0 through 10.
                OperationType = POperationType;

                // The same model instance is cast back from BindingContext by OnClose and the form
                // methods, so it must be of this exact view model type.
                BindingContext = model;

                // Adds the custom back button to XBindingView and hides the native navigation bar.
                SetBackButton();

                LoadingControls();
            }
            catch(Exception ex)
            {
                #region Set Default Error Action

                ShowConnectionError(ex);

                #endregion

                // Called only on the failure path; a successful construction does not call it
                // here.
                SetOnAppearing();
            }
        }
                       
        #region SetOnAppearing
        /// <summary>
        /// Adds nothing to the base behavior; it exists so the constructor's error path can call
        /// it.
        /// </summary>
        protected override void SetOnAppearing()
        {
            base.SetOnAppearing();          
        }
        #endregion

        private void LoadingControls()
        {
            #region TransferFrom
            // Amount input goes through the plain entry, so the search bar variant is hidden.
            TransferAmountSearchBar.IsVisible = false;
            TransferAmountEntry.IsVisible = true;
            #endregion

            #region SavingBinding
            // Shows the savings account picker in white normally and red when invalid.
            savingsAccountPicker.Behaviors.Add(new PickerValidationBehavior
            {
                TextColor = Color.White,
                ErrorColor = Color.Red
            });

            // Amount entries swap between the shared EntryStyle and EntryErrorStyle resources,
            // which must exist in Application.Current.Resources or the cast lookup throws and the
            // constructor's catch handles it.
            TransferAmountEntry.Behaviors.Add(new EntryValidationBehavior
            {
                TextColor = Color.White,
                ErrorColor = Color.Red,
                ErrorSize = 9,
                ValidStyle = (Style)Application.Current.Resources["EntryStyle"],
                InvalidStyle = (Style)Application.Current.Resources["EntryErrorStyle"]
            });
            #endregion

            #region LoanBinding

            LoanAmountEntry.Behaviors.Add(new EntryValidationBehavior
            {
                TextColor = Color.White,
                ErrorColor = Color.Red,
                ErrorSize = 9,
                ValidStyle = (Style)Application.Current.Resources["EntryStyle"],
                InvalidStyle = (Style)Application.Current.Resources["EntryErrorStyle"]
            });

            // The numeric behavior also receives a command that wraps CalculateLoanMonthlyPayment,
            // so the behavior decides when the loan monthly payment is recalculated from the term.
            LoanTermsEntry.Behaviors.Add(new NumericValidationBehavior
            {
                TextColor = Color.White,
                ErrorColor = Color.Red,
                ErrorSize = 9,
                ValidStyle = (Style)Application.Current.Resources["EntryStyle"],
                InvalidStyle = (Style)Application.Current.Resources["EntryErrorStyle"],
                ValidateCommand = new Command(CalculateLoanMonthlyPayment)
            });

            #endregion

        }

        #region SetBackButton
        protected void SetBackButton()
        {
            #region Back Button

            // The holder size is derived from the iOS design-pixel left margin, for example a
            // value of 10 gives a holder 42 high and 70 wide.
            Grid XNavigationBackButtonHolder = new Grid();
            XNavigationBackButtonHolder.HeightRequest = MyGlobal.GetPlatformValue("DesignPixel", PlatformType.iOS, PlatformRetType.Img_Left_Margin) + 32;
            XNavigationBackButtonHolder.WidthRequest = MyGlobal.GetPlatformValue("DesignPixel", PlatformType.iOS, PlatformRetType.Img_Left_Margin) + 60;
            XNavigationBackButtonHolder.HorizontalOptions = LayoutOptions.Start;
            XNavigationBackButtonHolder.VerticalOptions = LayoutOptions.Start;
            XNavigationBackButtonHolder.Margin = new Thickness(
                MyGlobal.GetPlatformValue("DesignPixel", PlatformType.iOS, PlatformRetType.Img_Left_Margin),
                MyGlobal.GetPlatformValue("DesignPixel", PlatformType.iOS, PlatformRetType.Img_Top_Margin),
                MyGlobal.GetPlatformValue("DesignPixel", PlatformType.iOS, PlatformRetType.Img_Right_Margin),
                MyGlobal.GetPlatformValue("DesignPixel", PlatformType.iOS, PlatformRetType.Img_Bottom_Margin)
                );
            // The button's -15 margin cancels the 15 padding on the left, top and bottom, so the
            // 25x25 image sits at the holder's edge while 15 extra points remain on the right.
            XNavigationBackButtonHolder.Padding = new Thickness(15, 15, 30, 15);

            Button XNavigationBackButton = new Button();
            XNavigationBackButton.Image = "back_button_white.png";
            XNavigationBackButton.BackgroundColor = Color.Transparent;
            XNavigationBackButton.WidthRequest = 25;
            XNavigationBackButton.HeightRequest = 25;
            XNavigationBackButton.Margin = new Thickness(-15, -15, -15, -15);
            XNavigationBackButton.Padding = new Thickness(0, 0, 0, 0);
            // Tapping the image closes the page through OnClose.
            XNavigationBackButton.Clicked += OnClose;
            XNavigationBackButtonHolder.Children.Add(XNavigationBackButton);

            XBindingView.Children.Add(XNavigationBackButtonHolder);
            // The native bar is hidden because this holder replaces its back button.
            NavigationPage.SetHasNavigationBar(this, false);

            #endregion
        }
        #endregion

        #region OnClose event      
        /// <summary>
        /// An async void event handler: any exception from PopAsync is not observed by a caller.
        /// </summary>
        private async void OnClose(object sender, EventArgs e)
        {
            // The null check covers pages made with the parameterless constructor, which leaves
            // BindingContext unset.
            if (BindingContext != null)
            {
                var viewModel = (ServiceMultiplePaymentFavoritePaymentViewModel)BindingContext;
                // Marks the view model busy before popping so the view can show activity during
                // the transition.
                viewModel.IsBusy = true;
            }

            await Navigation.PopAsync();
        }
        #endregion       

        private void InsertGenericMultiplePaymentsBlock()
        {
            // The cast throws InvalidCastException if another model type is bound, and a null
            // BindingContext gives a null viewModel that fails at the first member access.
            var viewModel = (ServiceMultiplePaymentFavoritePaymentViewModel)BindingContext;

            // Operation 0 validates, submits and shows the success page, then returns without
            // drawing the summary grid.
            if (this.OperationType == 0)
            {
                viewModel.IsBusy = true;
                // For operation 0 none of FormChecking's checks apply, so it only queues
                // SubmitFavoritePaymentCommand on the main thread.
                FormChecking();

                #region Navigate to Success Page

                // The route counts every item in ItemsList, not only selected ones, so three items
                // give the page constant followed by "/3".
                string returnUrl = $"{Global_Static.ServiceMultiplePaymentsPage}/{viewModel.ItemsList.Count}";
                string title = Global_Static.TIDLANG.Find("PaymentSuccessful");
                string message = Global_Static.TIDLANG.Find("PaymentSuccessfulF");

                var NewSuccessPage = new SuccessfulPage(returnUrl, title, message);

                #endregion

                // The modal push is queued on the main thread after FormChecking has queued the
                // submission.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushModalAsync(NewSuccessPage);
                });

                return;
            }

            // Dims the page behind the summary block that follows.
            this.MyServiceMultiplePPaymentPage.BackgroundColor = Color.Gray;
            this.MyServiceMultiplePPaymentPage.Opacity = 0.5;

            try
            {
                // Only items whose Selected flag is true are listed; with none selected the grid
                // gets no rows but is still added.
                var selectedItems = viewModel.ItemsList.Where(t => t.Selected == true).ToList();
                var GenericMultiplePaymentsBlockGrid = new Grid();

                // Item i goes into row i, 30 units high, with reference, description, amount and
                // currency in columns 0 to 3 through Children.Add(view, column, row).
                for (int i = 0; i < selectedItems.Count; i++)
                {
                    GenericMultiplePaymentsBlockGrid.RowDefinitions.Add(new RowDefinition() { Height = 30 });

                    #region 1st Column
                    Label ColumnRef = new Label();
                    ColumnRef.TextColor = Color.White;
                    ColumnRef.BackgroundColor = Color.Transparent;
                    ColumnRef.FontSize = 12;
                    ColumnRef.VerticalOptions = LayoutOptions.Center;
                    ColumnRef.HorizontalOptions = LayoutOptions.Start;
                    ColumnRef.HorizontalTextAlignment = TextAlignment.Start;
                    ColumnRef.FontFamily = "#OpenSansBold";
                    ColumnRef.Margin = new Thickness(1, 0, 1, 0);
                    ColumnRef.VerticalTextAlignment = TextAlignment.Center;
                    // ReferenceId is turned into text with its default ToString.
                    ColumnRef.Text = selectedItems[i].ReferenceId.ToString();
                    GenericMultiplePaymentsBlockGrid.Children.Add(ColumnRef, 0, i);
                    #endregion

                    #region 2nd Column
                    Label ColumnDescription = new Label();
                    ColumnDescription.TextColor = Color.White;
                    ColumnDescription.BackgroundColor = Color.Transparent;
                    ColumnDescription.FontSize = 12;
                    ColumnDescription.VerticalOptions = LayoutOptions.Center;
                    ColumnDescription.HorizontalOptions = LayoutOptions.Start;
                    ColumnDescription.HorizontalTextAlignment = TextAlignment.Start;
                    ColumnDescription.FontFamily = "#OpenSansRegular";
                    ColumnDescription.Margin = new Thickness(1, 0, 1, 0);
                    ColumnDescription.VerticalTextAlignment = TextAlignment.Center;
                    // The description is shown as given; a null description gives an empty label.
                    ColumnDescription.Text = selectedItems[i].Description;
                    GenericMultiplePaymentsBlockGrid.Children.Add(ColumnDescription, 1, i);
                    #endregion

                    #region 3rd Column
                    Label ColumnAmount = new Label();
                    ColumnAmount.TextColor = Color.White;
                    ColumnAmount.BackgroundColor = Color.Transparent;
                    ColumnAmount.FontSize = 12;
                    ColumnAmount.VerticalOptions = LayoutOptions.Center;
                    ColumnAmount.HorizontalOptions = LayoutOptions.Center;
                    ColumnAmount.HorizontalTextAlignment = TextAlignment.Center;
                    ColumnAmount.FontFamily = "#OpenSansRegular";
                    ColumnAmount.Margin = new Thickness(1, 0, 1, 0);
                    ColumnAmount.VerticalTextAlignment = TextAlignment.Center;
                    // Amount uses default ToString, so its format follows the current culture.
                    ColumnAmount.Text = selectedItems[i].Amount.ToString();
                    GenericMultiplePaymentsBlockGrid.Children.Add(ColumnAmount, 2, i);
                    #endregion

                    #region 4th Column
                    Label ColumnCur = new Label();
                    ColumnCur.TextColor = Color.White;
                    ColumnCur.BackgroundColor = Color.Transparent;
                    ColumnCur.FontSize = 12;
                    ColumnCur.VerticalOptions = LayoutOptions.Center;
                    ColumnCur.HorizontalOptions = LayoutOptions.End;
                    ColumnCur.HorizontalTextAlignment = TextAlignment.End;
                    ColumnCur.FontFamily = "#OpenSansBold";
                    ColumnCur.Margin = new Thickness(1, 0, 1, 0);
                    ColumnCur.VerticalTextAlignment = TextAlignment.Center;
                    // The currency label is the same fixed text on every row, whatever the item.
                    ColumnCur.Text = "GMD";
                    GenericMultiplePaymentsBlockGrid.Children.Add(ColumnCur, 3, i);
                    #endregion


                }

                // Each call appends a new grid, so calling again stacks another copy under the
                // previous one.
                GenericMultiplePaymentsBlock.Children.Add(GenericMultiplePaymentsBlockGrid);
            }
            catch (Exception exc)
            {
                // Layout errors are shown through the shared error display; the gray, half-opaque
                // dimming set above is not reverted here.
                ShowConnectionError(exc);
            }
        }

        private void FormChecking()
        {
            // FormChecking reads its rules from OperationType; the sections below are independent
            // ifs, so only the ones matching the current value run.
            var viewModel = (ServiceMultiplePaymentFavoritePaymentViewModel)BindingContext;

            #region On Edit

            #region OnPauseFavoritePayment is Checked

            // Operation 3 records an amount error before Validate, and a second one on the Amount
            // field after Validate when the capital balance is not positive.
            if (this.OperationType == 3)
            {
                if(viewModel.Amount.Value <= 0)
                {
                    viewModel.Amount.Errors.Add("Store Payment BillId Amount is required");
                }

                viewModel.Amount.Validate();

                if (viewModel.CapitalBalanceAmount <= 0)
                {
                    viewModel.Amount.Errors.Add("Payment BillId Amount is required");
                }
            }

            #endregion

            #region Redraw/Cancellation Form Validation

            // For operation 4 the savings and loan checks are independent, so both run when both
            // flags are checked.
            if (this.OperationType == 4)
            {                
                if (viewModel.IsSavChecked)
                {
                    #region IsSavings = True
                    //Validate FromSelected Account
                    if (viewModel.FromSavingSelected == null)
                    {
                        // A missing savings account is recorded on FromSelectedAccountID before
                        // its Validate call.
                        viewModel.FromSelectedAccountID.Errors.Add("Choose a Account Savings");
                    }

                    viewModel.FromSelectedAccountID.Validate();

                    //Validate Payment Amount
                    if (viewModel.Amount.Value <= 0)
                        viewModel.Amount.Errors.Add("Amount is required");

                    viewModel.Amount.Validate();
                    #endregion
                }


                if (viewModel.IsLoanChecked)
                {
                    #region On Loan Redraw Validate

                    //Validate Loan Term
                    if (string.IsNullOrWhiteSpace(viewModel.TermPeriodicityLabel))
                    {
                        // A blank term periodicity stops the whole method after clearing IsBusy,
                        // so nothing is submitted.
                        viewModel.LoanTermPeriodicity.Errors.Add("Term Periodicity is required");
                        viewModel.IsBusy = false;
                        return;
                    }

                    viewModel.LoanTermPeriodicity.Validate();
                    // The label's valid flag is recomputed from whatever errors the field holds
                    // after Validate.
                    viewModel.TermPeriodicityLabel_isValid = !viewModel.LoanTermPeriodicity.Errors.Any();

                    #endregion
                }            
            }

            #endregion

            #region On SPNP Redraw
            // Operations 8 and 9 stop silently, with no error recorded, when the capital balance
            // is zero or negative.
            if(this.OperationType == 8 ||this.OperationType == 9)
            {
                if(viewModel.CapitalBalanceAmount <= 0)
                {
                    viewModel.IsBusy = false;
                    return;
                }
            }
            #endregion

            #region OnGenericFavorite
            if(this.OperationType == 7)
            {
                // Operation 7 needs a positive payment periodicity before its loan term check is
                // reached.
                if(viewModel.LoanPaymentPeriodicity <= 0)
                {
                    viewModel.IsBusy = false;
                    return;
                }

                if (viewModel.IsLoanChecked)
                {
                    #region On Loan Redraw Validate

                    //Validate Loan Term
                    if (string.IsNullOrWhiteSpace(viewModel.TermPeriodicityLabel))
                    {
                        viewModel.LoanTermPeriodicity.Errors.Add("Term Periodicity is required");
                        viewModel.IsBusy = false;
                        return;
                    }

                    viewModel.LoanTermPeriodicity.Validate();
                    viewModel.TermPeriodicityLabel_isValid = !viewModel.LoanTermPeriodicity.Errors.Any();

                    #endregion
                }
            }
            #endregion

            #endregion

            #region On Delete

            #region Delete/UnEnrollment

            // Operation 5 repeats operation 4's savings checks but has no loan term check.
            if (this.OperationType == 5)
            {
                #region Favorite
                if (viewModel.IsSavChecked)
                {
                    #region IsSavings = True
                    //Validate FromSelected Account
                    if (viewModel.FromSavingSelected == null)
                    {
                        viewModel.FromSelectedAccountID.Errors.Add("Choose a Account Savings");
                    }

                    viewModel.FromSelectedAccountID.Validate();

                    //Validate Payment Amount
                    if (viewModel.Amount.Value <= 0)
                        viewModel.Amount.Errors.Add("Amount is required");

                    viewModel.Amount.Validate();
                    #endregion
                }
                #endregion
            }
            #endregion

            #endregion

            #region On SPNP Delete Validation
            // Operations 6 and 10 need a positive capital balance, like 8 and 9.
            if (this.OperationType == 6 || this.OperationType == 10)
            {
                if (viewModel.CapitalBalanceAmount <= 0)
                {
                    viewModel.IsBusy = false;
                    return;
                }
            }
            #endregion

            #region Submit for Payment
            // Errors recorded for operations 3, 4 and 5 do not return, so those operations still
            // reach this switch; only the early returns above block submission.
            Device.BeginInvokeOnMainThread(() =>
            {
                // IsBusy is cleared on the main thread just before the command runs.
                viewModel.IsBusy = false;
                // Operation values outside 0 to 10 match no case and nothing is submitted.
                switch (this.OperationType)
                {
                    case 0: //New FavoritePayment                       
                        viewModel.SubmitFavoritePaymentCommand.Execute(this.OperationType);
                        break;
                    #region Delete Loan

                    case 1: //Loan Delete
                        // Operations 1 and 2 have no checks above and act only when the loan
                        // option is checked.
                        if (viewModel.IsLoanChecked)
                        {
                            viewModel.DeleteLoanPaymentCommand.Execute(this.OperationType);
                        }
                        break;
                    #endregion
                    #region Add Loan

                    case 2: //Add Loan
                        if (viewModel.IsLoanChecked)
                        {
                            viewModel.SubmitLoanAdditionalDrawdownPaymentCommand.Execute(this.OperationType);
                        }
                        break;
                    #endregion
                    #region Favorite Payment Payment/Cancellation

                    case 3: //OnPause Favorite Payment                        
                        viewModel.SubmitPauseFavoritePaymentCommand.Execute(this.OperationType);
                        break;
                    case 4: //OnRedraw Favorite Payment/Cancellation
                        // With savings unchecked, operations 4 and 5 run the view model's monthly
                        // payment calculation instead of a submit command.
                        if (viewModel.IsSavChecked)
                        {
                            viewModel.SubmitFavoritePaymentCommand.Execute(this.OperationType);
                        }

                        else
                        {
                            viewModel.LOANCalculateMonthlyPaymentDue();
                        }
                        break;
                    case 5: //Delete Favorite Payment
                        if (viewModel.IsSavChecked)
                        {
                            viewModel.SubmitFavoritePaymentCommand.Execute(this.OperationType);
                        }

                        else
                        {
                            viewModel.LOANCalculateMonthlyPaymentDue();
                        }
                        break;
                    #endregion
                    #region ServiceMultiplePayments op 6-10
                    case 6: //Operation 6: SPNP View Form - OnDelete
                        // Operation 6 calls a view model method directly instead of executing a
                        // command.
                        viewModel.RedrawGenericMultiplePaymentsBlock();
                        break;
                    #endregion
                    #region 7:  Generic MultiplePayment of Favorite

                    case 7: //Generic Multi Favorite Payment 

                        viewModel.SubmitFavoritePaymentCommand.Execute(this.OperationType);
                        break;
                    #endregion
                    #region Switch First MOD

                    case 8: //Switch First Payment Favorite to SPNP Delete
                        // Operations 8, 9 and 10 share one command, which receives the operation
                        // type to tell them apart.
                        viewModel.SubmitSPNPPaymentCommand.Execute(this.OperationType);
                        break;

                    #endregion

                    #region Switch Second MOD

                    case 9: //Switch First Payment Favorite to SPNP Add
                        viewModel.SubmitSPNPPaymentCommand.Execute(this.OperationType);
                        break;

                    #endregion
                    #region Third

                    case 10: //Switch First Payment Favorite to SPNP Delete
                        viewModel.SubmitSPNPPaymentCommand.Execute(this.OperationType);
                        break;

                    #endregion
                }

            });

            #endregion
        }
    }
}
