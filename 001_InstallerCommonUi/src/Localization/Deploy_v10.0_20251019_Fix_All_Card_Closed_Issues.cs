using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Globalization;
using Microsoft.Win32;
using Xeam.VisualInstaller;
using Xeam.VisualInstaller.Localization;
using Xeam.Base.UI;
using Xeam.VisualInstaller.Status;
using InstallerCommon.Ui.ViewModels;
using System.Windows.Data;
using System.Windows.Media;
using Xeam.VisualInstaller.Utilities;
using InstallerCommon.Ui.Utils;
using InstallerCommon.Ui.Enums; 
namespace InstallerCommon.Ui.Localization {
    public class LanguageProvider {
        private LanguageRegistryStore registryStore;
        private LanguageInfo EnglishInfo {
            get;
        } = new LanguageInfo("English", "en-US");
        private LanguageInfo BulgarianInfo {
            get;
        } = new LanguageInfo("Bulgarian [Български]", "bg-BG");
        private LanguageInfo CzechInfo {
            get;
        } = new LanguageInfo("Czech [Čeština]", "cs-CZ");
        private LanguageInfo GermanInfo {
            get;
        } = new LanguageInfo("German [Deutsch]", "de-DE");
        private LanguageInfo SpanishInfo {
            get;
        } = new LanguageInfo("Spanish [Español]", "es-ES");
        private LanguageInfo FrenchInfo {
            get;
        } = new LanguageInfo("French [Français]", "fr-FR");
        private LanguageInfo ItalianInfo {
            get;
        } = new LanguageInfo("Italian [Italiano]", "it-IT");
        private LanguageInfo PolishInfo {
            get;
        } = new LanguageInfo("Polish [Polski]", "pl-PL");
        private LanguageInfo RussianInfo {
            get;
        } = new LanguageInfo("Russian [Русский]", "ru-RU");
        private LanguageInfo SwedishInfo {
            get;
        } = new LanguageInfo("Swedish [Svenska]", "sv-SE");
        private LanguageInfo ThaiInfo {
            get;
        } = new LanguageInfo("Thai [ไทย]", "th-TH");
        private LanguageInfo JapaneseInfo {
            get;
        } = new LanguageInfo("Japanese [日本語]", "ja-JP");
        private LanguageInfo HindiInfo {
            get;
        } = new LanguageInfo("Hindi [हिंदी]", "hi-IN");
        private LanguageInfo ChineseInfo {
            get;
        } = new LanguageInfo("Chinese, Simplified [简体中文]", "zh-CN");
        private LanguageInfo HebrewInfo {
            get;
        } = new LanguageInfo("Hebrew [עִברִית]", "he-IL");
        private LanguageInfo ArabicInfo {
            get;
        } = new LanguageInfo("Arabic [عربى]", "ar-EG");
        public LanguageProvider(string productName) {
            // Languages is built before the store; GetLocalizedLanguageOrDefault depends on it
            // being filled.
            Languages = InitializeLanguages();
            registryStore = new LanguageRegistryStore(productName);
        }
        public IEnumerable<LanguageInfo> Languages {
            get;
            private set;
        }
        /// <summary>
        /// Unlike the other entries, the two Portuguese properties build a new instance on every
        /// read, so each list build gets fresh objects; selection compares CultureName, not
        /// references.
        /// </summary>
        private LanguageInfo PortugueseBrazilianInfo {
            get {
                return new LanguageInfo("Portuguese [Português Brasileiro]", "pt-BR");
            }
        }
        private LanguageInfo PortugueseInfo {
            get {
                return new LanguageInfo("Portuguese [Português Europeu]", "pt-PT");
            }
        }
        /// <summary>
        /// A non-blank language saved under the user's key wins over the system UI language; either
        /// way the result is always one entry of Languages, English when nothing matches.
        /// </summary>
        public LanguageInfo GetLanguageOrDefault() {
            if (!registryStore.TryReadLanguage(out string language)) {
                language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }
            return GetLocalizedLanguageOrDefault(language);
        }
        private LanguageInfo GetLocalizedLanguageOrDefault(string language) {
            // ToUpper runs before the blank check, so a null language throws here rather than
            // falling back to English; only blank or whitespace text reaches the English branch.
            string langCode = language.ToUpper();
            LanguageInfo result;
            if (!string.IsNullOrWhiteSpace(langCode)) {
                try {
                    // Stored or system values may be bare two-letter codes such as "de"
                    // (TwoLetterISOLanguageName from the current UI culture), which are mapped to
                    // a full culture name. A value already in full form, e.g. "de-DE" uppercased
                    // to "DE-DE", is not a key and is matched directly against Languages.
                    Dictionary<string, string> oldcodes = GetOldToNewLanguageCodesMappings();
                    if (oldcodes.ContainsKey(langCode)) {
                        langCode = oldcodes[langCode];
                    }
                    // First throws InvalidOperationException when no culture matches; the catch
                    // turns that into English, so any unknown code, e.g. "KO", resolves to en-US.
                    result = Languages.First(l => string.Equals(l.CultureName, langCode, StringComparison.OrdinalIgnoreCase));
                } catch {
                    result = EnglishInfo;
                }
            } else {
                result = EnglishInfo;
            }
            return result;
        }
        /// <summary>
        /// The order here is the order the language list is presented in, and English stays first.
        /// </summary>
        private IEnumerable<LanguageInfo> InitializeLanguages() {
            return new[]
            {
                EnglishInfo,
                BulgarianInfo,
                CzechInfo,
                GermanInfo,
                SpanishInfo,
                FrenchInfo,
                ItalianInfo,
                PolishInfo,
                PortugueseBrazilianInfo,
                PortugueseInfo,
                RussianInfo,
                SwedishInfo,
                ThaiInfo,
                JapaneseInfo,
                HindiInfo,
                ChineseInfo,
                HebrewInfo,
                ArabicInfo
            };
        }
        /// <summary>
        /// Keys are uppercase because the lookup text is uppercased first. "PT" maps to pt-BR, so a
        /// bare Portuguese code never selects pt-PT; only a stored "pt-PT" does.
        /// </summary>
        private Dictionary<string, string> GetOldToNewLanguageCodesMappings() {
            return new Dictionary<string, string>() {
                { "EN", "en-US" },
                { "BG", "bg-BG" },
                { "CS", "cs-CZ" },
                { "DE", "de-DE" },
                { "ES", "es-ES" },
                { "FR", "fr-FR" },
                { "IT", "it-IT" },
                { "PL", "pl-PL" },
                { "PT", "pt-BR" },
                { "RU", "ru-RU" },
                { "SV", "sv-SE" },
                { "TH", "th-TH" },
                { "JA", "ja-JP" },
                { "HI", "hi-IN" },
                { "ZH", "zh-CN" },
                { "ZH_CN", "zh-CN" },
                { "HE", "he-IL" },
                { "AR", "ar-EG" }
            };
        }
    }
}
namespace InstallerCommon.Ui.Localization {
    public class LanguageRegistryStore {
        private const string LanguageRegistryName = "INSTALLERLANGUAGE";
        private const string UseLanguageRegistryName = "SHOULDUSEINSTALLERLANGUAGE";
        /// <summary>
        /// Format template: the product name fills {0}, giving one per-product key under the
        /// current user hive.
        /// </summary>
        private readonly string localUserSubKey = @"Software\Quarefen\{0}";
        public LanguageRegistryStore(string productName) {
            localUserSubKey = string.Format(localUserSubKey, productName);
        }
        /// <summary>
        /// Returns false both when the value cannot be read and when it is stored but blank, so
        /// callers fall back to the system language in both cases.
        /// </summary>
        public bool TryReadLanguage(out string language) {
            if (!RegistryReader.TryReadRegistry(RegistryHive.CurrentUser,
                localUserSubKey, LanguageRegistryName, out language) ||
                string.IsNullOrWhiteSpace(language)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the language variable and a "1" flag so the bundle side can tell an explicit
        /// language choice was made; both are written together.
        /// </summary>
        public void WriteLanguageToBundle(string language, MainWindowViewModel viewModel) {
            viewModel.WriteVariableToBundle(LanguageRegistryName, language);
            viewModel.WriteVariableToBundle(UseLanguageRegistryName, "1");
        }
        /// <summary>
        /// The write result is ignored; a failed write only means the next run falls back to the
        /// system language.
        /// </summary>
        public void WriteLanguageToRegistry(string language) {
            RegistryWriter.TryWriteRegistry(RegistryHive.CurrentUser,
                localUserSubKey, LanguageRegistryName, language);
        }
    }
}
namespace InstallerCommon.Ui.Localization {
    public class LocalizationReader : ILocalizationReader {
        private MainWindowViewModel mainViewModel;
        public LocalizationReader(MainWindowViewModel mainViewModel) {
            this.mainViewModel = mainViewModel;
        }
        public string Localize(string resourceKey) {
            return mainViewModel.LocalizationReader.GetString(resourceKey);
        }
    }
}
namespace InstallerCommon.Ui.Localization {
    /// <summary>
    /// XAML markup extension that resolves a resource key to localized text once, when the value is
    /// provided; it does not refresh if the language changes later.
    /// </summary>
    public class LStrResource : MarkupExtension {
        private string _resourceKey;
        private ILocalizationReader _localizationReader;
        public LStrResource(string resourceKey, ILocalizationReader localizationReader) {
            _resourceKey = resourceKey ?? throw new ArgumentNullException("Resource key cannot be null.");
            _localizationReader = localizationReader ?? throw new ArgumentNullException("Localization reader cannot be null.");
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return _localizationReader.Localize(_resourceKey);
        }
    }
}
namespace InstallerCommon.Ui.Localization {
    public class SystemCultureProvider {
        private Model _model;
        public SystemCultureProvider(Model model) {
            _model = model;
        }
        /// <summary>
        /// Picks the culture from the configured DefaultSystemCulture: empty gives
        /// InstalledUICulture, "CurrentCulture" and "CurrentUICulture" pick those, and any other
        /// value or any exception ends at InstalledUICulture.
        /// </summary>
        public CultureInfo GetSystemCulture() {
            try {
                // ToString is called on the configured value, so a null anywhere along this chain
                // throws and is caught below, giving InstalledUICulture with a warning.
                if (string.IsNullOrEmpty(_model.Configuration.UI.DefaultSystemCulture.ToString())) {
                    _model.Logger.Log(string.Format("Default culture is null or empty. Culture used InstalledUICulture: {0}.", CultureInfo.InstalledUICulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Warning);
                    return CultureInfo.InstalledUICulture;
                } else if (string.Compare(_model.Configuration.UI.DefaultSystemCulture.ToString(), "CurrentCulture") == 0) {
                    _model.Logger.Log(string.Format("Culture used CurrentCulture: {0}.", CultureInfo.CurrentCulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Info);
                    return CultureInfo.CurrentCulture;
                } else if (string.Compare(_model.Configuration.UI.DefaultSystemCulture.ToString(), "CurrentUICulture") == 0) {
                    _model.Logger.Log(string.Format("Culture used CurrentUICulture: {0}.", CultureInfo.CurrentUICulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Info);
                    return CultureInfo.CurrentUICulture;
                }
            } catch (Exception ex) {
                _model.Logger.Log(string.Format("Error getting system culture: {0}.", ex.Message), Xeam.VisualInstaller.Utilities.LogType.Warning);
            }
            _model.Logger.Log(string.Format("Culture used InstalledUICulture: {0}.", CultureInfo.InstalledUICulture.ToString()), Xeam.VisualInstaller.Utilities.LogType.Info);
            return CultureInfo.InstalledUICulture;
        }
    }
}
namespace InstallerCommon.Ui.Dialogs {
    public static class CancelConfirmationDlgPresenter {
        /// <summary>
        /// Shows a Yes/No cancel question styled like the main window; the button captions are
        /// passed in localized, so they follow the installer language rather than the OS.
        /// </summary>
        public static Xeam.Base.UI.DialogResult Show(MainWindowViewModel mainVm) {
            var loc = mainVm.LocalizationReader;
            var loc2 = new Xeam.Base.UI.MessageBox.LocalizationStrings(
                loc.GetString("MsgBox_Ok"),
                loc.GetString("MsgBox_Cancel"),
                loc.GetString("MsgBox_Abort"),
                loc.GetString("MsgBox_Retry"),
                loc.GetString("MsgBox_Ignore"),
                loc.GetString("MsgBox_Yes"),
                loc.GetString("MsgBox_No"));
            var result = Xeam.Base.UI.MessageBox.Show(
                loc.GetString("General_CancelQuestion"),
                loc.GetString("General_Close"),
                Xeam.Base.UI.MessageBoxButtons.YesNo,
                mainVm.Theme, mainVm.Model.ThemeBase,
                mainVm.Model.AccentColor,
                mainVm.Model.AccentContrastColor,
                loc2,
                mainVm.MainWindow.Style, mainVm.MainWindow.Resources);
            return result;
        }
    }
}
namespace InstallerCommon.Ui.Dialogs {
    public partial class SubscriptionInfoDialog : ThemedDialog {
        private Button closeButton;
        public SubscriptionInfoDialog() {
            InitializeComponent();
        }
        /// <summary>
        /// The close button comes from the template, so the handler can only be attached once the
        /// template is applied; a template without PART_CloseButton leaves the dialog with no such
        /// button hooked.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            closeButton = GetTemplateChild("PART_CloseButton") as Button;
            if (closeButton != null) {
                closeButton.Click += CloseButton_Click;
            }
        }
        private void CloseButton_Click(object sender, RoutedEventArgs e) {
            // Detaching before Close prevents a second click during closing from running the
            // handler again.
            closeButton.Click -= CloseButton_Click;
            Close();
        }
    }
}
namespace InstallerCommon.Ui.Dialogs {
    public class SubscriptionInfoDialogPresenter {
        private readonly string productName;
        private readonly string appId;
        private readonly Action continueAction;
        private readonly LocalizationReader localizationReader;
        private readonly Logger logger;
        public SubscriptionInfoDialogPresenter(
            string productName,
            string appId,
            Action continueAction,
            LocalizationReader localizationReader,
            Logger logger) {
            this.productName = productName;
            this.appId = appId;
            this.continueAction = continueAction;
            this.localizationReader = localizationReader;
            this.logger = logger;
        }
        /// <summary>
        /// On uninstall, shows the subscription dialog only when the per-product setting asks for
        /// it; otherwise continueAction runs at once. When shown, continuation is passed to the
        /// dialog's view model, and ShowDialog blocks until the dialog closes.
        /// </summary>
        public void PresentOrContinue() {
            var reader = new SubscriptionInfoRegistryReader(productName);
            if (reader.GetDisplaySubscriptionInfoOnUninstall()) {
                var subscriptionInfoDlg = new SubscriptionInfoDialog();
                subscriptionInfoDlg.DataContext = new SubscriptionInfoDialogViewModel(
                        productName,
                        appId,
                        continueAction,
                        localizationReader,
                        logger);
                subscriptionInfoDlg.ShowDialog();
            } else {
                continueAction();
            }
        }
    }
}
namespace InstallerCommon.Ui.Controls {
    public partial class InstallationProgress : UserControl {
        public static readonly DependencyProperty ProgressReachedBackgroundProperty =
            DependencyProperty.Register(nameof(ProgressReachedBackground), typeof(SolidColorBrush), typeof(InstallationProgress), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty TotalStepsCountProperty =
            DependencyProperty.Register(nameof(TotalStepsCount), typeof(int), typeof(InstallationProgress), new PropertyMetadata(0, OnTotalStepsCountChanged));
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register(nameof(Progress), typeof(int?), typeof(InstallationProgress), new PropertyMetadata(null, OnProgressChanged));
        private readonly SolidColorBrush ProgressReachedBackgroundDefault = Brushes.Red;
        private readonly SolidColorBrush ProgressRemainingBackgroundDefault = Brushes.LightCoral;
        private readonly int SpaceBetweenIndicatorsDefault = 5;
        public InstallationProgress() {
            this.InitializeComponent();
            ProgressReachedBackground = ProgressReachedBackgroundDefault;
            ProgressRemainingBackground = ProgressRemainingBackgroundDefault;
            SpaceBetweenIndicators = SpaceBetweenIndicatorsDefault;
        }
        /// <summary>
        /// Plain CLR properties, not dependency properties: changing them does not redraw, so set
        /// them before TotalStepsCount or Progress changes.
        /// </summary>
        public SolidColorBrush ProgressRemainingBackground {
            get;
            set;
        }
        public int SpaceBetweenIndicators {
            get;
            set;
        }
        public SolidColorBrush ProgressReachedBackground {
            get {
                return (SolidColorBrush)GetValue(ProgressReachedBackgroundProperty);
            }
            set {
                SetValue(ProgressReachedBackgroundProperty, value);
            }
        }
        public int TotalStepsCount {
            get {
                return (int)GetValue(TotalStepsCountProperty);
            }
            set {
                SetValue(TotalStepsCountProperty, value);
            }
        }
        public int? Progress {
            get {
                return (int?)GetValue(ProgressProperty);
            }
            set {
                SetValue(ProgressProperty, value);
            }
        }
        private static void OnTotalStepsCountChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var control = d as InstallationProgress;
            if (control != null) {
                control.DrawProgressIndicators();
            }
        }
        private static void OnProgressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var control = d as InstallationProgress;
            if (control != null) {
                control.DrawProgressIndicators();
            }
        }
        /// <summary>
        /// Rebuilds the grid from scratch on every change. Steps take equal star widths, with a
        /// fixed-pixel gap column between neighbours but not after the last. Example: 3 steps,
        /// Progress 2 gives columns step, gap, step, gap, step, with the first two steps in the
        /// reached colour.
        /// </summary>
        private void DrawProgressIndicators() {
            PART_RootGrid.Children.Clear();
            PART_RootGrid.ColumnDefinitions.Clear();
            PART_RootGrid.RowDefinitions.Clear();
            int counter = 0;
            // Nothing is drawn when the step count is zero or negative or Progress is null, so the
            // grid is left empty.
            if (TotalStepsCount > 0 && Progress != null) {
                for (int i = 0; i < TotalStepsCount; i++) {
                    PART_RootGrid.ColumnDefinitions.Add(new ColumnDefinition() {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                    // counter follows the real column index, since gap columns push each step
                    // right: step i sits in column 2*i.
                    counter++;
                    var indicator = new Border() {
                        Background = Progress > i ? ProgressReachedBackground : ProgressRemainingBackground
                    };
                    Grid.SetColumn(indicator, counter - 1);
                    PART_RootGrid.Children.Add(indicator);
                    if (i != TotalStepsCount - 1) {
                        PART_RootGrid.ColumnDefinitions.Add(new ColumnDefinition() {
                            Width = new GridLength(SpaceBetweenIndicators)
                        });
                        counter++;
                    }
                }
            }
        }
    }
}
namespace InstallerCommon.Ui.Controls {
    public partial class OfficeProgressControl : UserControl {
        public OfficeProgressControl() {
            this.InitializeComponent();
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public abstract class BaseMultiValueConverter : MarkupExtension, IMultiValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);
        public virtual object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            return new object[] { Binding.DoNothing };
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class BooleanAggregateMultiConverter : BaseMultiValueConverter {
        public BooleanOperator? AggregateOperator {
            get;
            set;
        }
        /// <summary>
        /// Returns false for null or empty input, when no operator is set, or when any value is not
        /// a bool, for example DependencyProperty.UnsetValue while a binding is still resolving.
        /// </summary>
        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            bool result = false;
            if (values != null) {
                if (AggregateOperator.HasValue && values.Length > 0) {
                    if (values.All(v => v is bool)) {
                        var bools = values.Cast<bool>();
                        switch (AggregateOperator) {
                            case BooleanOperator.And:
                                result = bools.Aggregate((aggregated, nextValue) => aggregated & nextValue);
                                break;
                            case BooleanOperator.Or:
                                result = bools.Aggregate((aggregated, nextValue) => aggregated | nextValue);
                                break;
                            default:
                                // Only reached for an operator value other than And or Or, since a
                                // null operator is already filtered out above.
                                throw new NullReferenceException("Property 'AggregateOperator' not set.");
                        }
                    }
                }
            }
            return result;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class BooleanToVisibilityConverter : BaseValueConverter {
        private readonly Visibility FalseVisibilityDefault = Visibility.Collapsed;
        public BooleanToVisibilityConverter()
            : base() {
            FalseVisibility = FalseVisibilityDefault;
        }
        public Visibility FalseVisibility {
            get;
            set;
        }
        public bool Reverse {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Anything other than true, including null or a non-bool, counts as false. With
            // Reverse, Visible and FalseVisibility swap.
            var visibilityResult = (value is bool && (bool)value) ? Visibility.Visible : FalseVisibility;
            if (Reverse) {
                return visibilityResult == Visibility.Visible ? FalseVisibility : Visibility.Visible;
            } else {
                return visibilityResult;
            }
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class FlowDirectionToImageConverter : BaseValueConverter {
        public string LTRImage {
            get;
            set;
        }
        public string RTLImage {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is FlowDirection) {
                var direction = (FlowDirection)value;
                if (direction == FlowDirection.RightToLeft) {
                    return RTLImage;
                }
            }
            return LTRImage;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class InstallationModeConverter : BaseValueConverter {
        private Type installControlType;
        private Type uninstallControlType;
        private Type repairControlType;
        public InstallationModeConverter(Type installControlType, Type uninstallControlType, Type repairControlType) {
            this.installControlType = installControlType;
            this.uninstallControlType = uninstallControlType;
            this.repairControlType = repairControlType;
        }
        /// <summary>
        /// A new control instance is created on every conversion, so the view state is not kept
        /// across mode changes; an unknown mode leaves the target unchanged. A null value throws
        /// when it is unboxed.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            switch ((InstallationMode)value) {
                case InstallationMode.Install:
                    return Activator.CreateInstance(installControlType);
                case InstallationMode.Uninstall:
                    return Activator.CreateInstance(uninstallControlType);
                case InstallationMode.Repair:
                    return Activator.CreateInstance(repairControlType);
                default:
                    return Binding.DoNothing;
            }
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class IntToPercentageConverter : BaseValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is int) {
                return ((int)value).ToString() + "%";
            }
            return Binding.DoNothing;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public sealed class NullToVisibilityConverter : BaseValueConverter {
        public bool HiddenInsteadOfCollapsed {
            get;
            set;
        }
        public bool Inverse {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // With Inverse, null shows and non-null hides; Hidden keeps the layout space and
            // Collapsed does not.
            var isNull = value == null;
            if (Inverse) {
                isNull = !isNull;
            }
            var visibilityValue = HiddenInsteadOfCollapsed ? Visibility.Hidden : Visibility.Collapsed;
            return isNull ? visibilityValue : Visibility.Visible;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class NumberToBooleanConverter : BaseValueConverter {
        public NumberToBooleanConverter() {
            Number = 1;
            ComparisonOperator = Enums.ComparisonOperators.Equal;
        }
        public int Number {
            get;
            set;
        }
        public Enums.ComparisonOperators ComparisonOperator {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // value.ToString() throws on null. The text is parsed with the current culture's
            // number format, so any numeric type or numeric string works; unparsable input gives
            // false.
            if (double.TryParse(value.ToString(), out double valueParsed)) {
                switch (ComparisonOperator) {
                    case Enums.ComparisonOperators.Equal:
                        return valueParsed == Number;
                    case Enums.ComparisonOperators.GreaterThan:
                        return valueParsed > Number;
                    case Enums.ComparisonOperators.GreaterThanOrEqual:
                        return valueParsed >= Number;
                    case Enums.ComparisonOperators.LessThan:
                        return valueParsed < Number;
                    case Enums.ComparisonOperators.LessThanOrEqual:
                        return valueParsed <= Number;
                    case Enums.ComparisonOperators.NotEqual:
                        return valueParsed != Number;
                    default:
                        break;
                }
            }
            return false;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class RevertBooleanConverter : BaseValueConverter {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is bool) {
                return !(bool)value;
            }
            return Binding.DoNothing;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class RevertVisibilityConverter : BaseValueConverter {
        private readonly Visibility FalseVisibilityDefault = Visibility.Collapsed;
        public RevertVisibilityConverter()
            : base() {
            FalseVisibility = FalseVisibilityDefault;
        }
        public Visibility FalseVisibility {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is Visibility) {
                return ((Visibility)value) == Visibility.Visible ? FalseVisibility : Visibility.Visible;
            }
            return Binding.DoNothing;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    public class VisibilityToBooleanConverter : BaseValueConverter {
        public bool Reverse {
            get;
            set;
        }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var result = false;
            if (value is Visibility) {
                result = ((Visibility)value) == Visibility.Visible;
            }
            // Non-Visibility input counts as not visible before Reverse is applied, so with
            // Reverse it yields true.
            result = Reverse ? !result : result;
            return result;
        }
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
namespace InstallerCommon.Ui.Converters {
    /// <summary>
    /// Converters return themselves as markup extensions so XAML can create them inline without a
    /// resource entry; ConvertBack defaults to leaving the source unchanged.
    /// </summary>
    public abstract class BaseValueConverter : MarkupExtension, IValueConverter {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
