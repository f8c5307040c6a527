/*
 * View model for the splash page. It holds bindable strings for the header, the buttons and the
 * content, plus a NextButtonEnabled flag. Each property stores through the base GetValue and
 * SetValue, with a lambda that points at the property itself. The flag starts false in the
 * constructor, and only EnableNextButtonCommand sets it to true. Passive and silent modes both
 * return true.
 */
using Xeam.VisualInstaller;
using System.Windows.Input;
using Xeam.Base.MVVM;

namespace OfficeSuiteSetupApp.Ui.Splash
{
    public class SplashPageViewModel : PageViewModelBase
    {
        #region Properties

        #region Header

        public string Title
        {
            // The getter and setter pass the same lambda, so reads and writes refer to the same
            // property.
            get => GetValue(() => Title);
            set => SetValue(() => Title, value);
        }

        public string SubTitle
        {
            get => GetValue(() => SubTitle);
            set => SetValue(() => SubTitle, value);
        }

        #endregion

        #region Buttons

        public string ButtonCancelText
        {
            get => GetValue(() => ButtonCancelText);
            set => SetValue(() => ButtonCancelText, value);
        }

        public string ButtonPreviousText
        {
            get => GetValue(() => ButtonPreviousText);
            set => SetValue(() => ButtonPreviousText, value);
        }

        #endregion

        #region Content

        public string CustomText
        {
            get => GetValue(() => CustomText);
            set => SetValue(() => CustomText, value);
        }

        public string CustomLabelText
        {
            get => GetValue(() => CustomLabelText);
            set => SetValue(() => CustomLabelText, value);
        }

        #endregion

        public bool NextButtonEnabled
        {
            get => GetValue(() => NextButtonEnabled);
            set => SetValue(() => NextButtonEnabled, value);
        }

        #endregion

        /// <summary>
        /// An expression-bodied property, so each read builds a new RelayCommand. Every instance
        /// does the same thing, which is to set NextButtonEnabled to true.
        /// </summary>
        public ICommand EnableNextButtonCommand => new RelayCommand((param) =>
        {
            NextButtonEnabled = true;
        });

        public SplashPageViewModel(MainWindowViewModel mainViewModel) : base(mainViewModel)
        {
            // Starts disabled until EnableNextButtonCommand runs.
            NextButtonEnabled = false;
        }

        /// <summary>
        /// Chains with null, so the base model gets no MainWindowViewModel.
        /// </summary>
        public SplashPageViewModel() : this(null) { }

        public override bool OnPassiveMode()
        {
            return true;
        }

        public override bool OnSilentMode()
        {
            return true;
        }
    }
}
