// Stand-in for the bootstrapper UI framework (namespaces Xeam.*) that hosts this plug-in inside WiX Burn.
// It is not rebuilt: only the members the project calls, with the least behaviour that lets its code run.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Xeam.Base.UI
{
    public enum Theme
    {
        Dark,
        Entering,
    }

    public enum ThemeBase
    {
        Light,
    }

    /// <summary>
    /// A window drawn by the framework: a title bar with the title and the minimize and close buttons
    /// above the content, and one visual state for each transition the pages ask for.
    /// </summary>
    public class ThemedDialog : Window
    {
        private static readonly string[] PageStates =
        {
            "Splash", "Common", "Maintenance", "ProgressToFinish", "OptionsToWelcome", "SplashToWelcome",
            "WelcomeToOptions", "OptionsToProgress", "RunningToProgress", "WelcomeToProgress", "UnderHalfProgressToAbove",
        };

        private static readonly string TemplateXaml =
            "<ControlTemplate TargetType=\"Window\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\">" +
            "<Grid x:Name=\"PART_RootGrid\" Background=\"{TemplateBinding Background}\">" +
            "<VisualStateManager.VisualStateGroups><VisualStateGroup x:Name=\"PageStates\">" +
            string.Concat(System.Array.ConvertAll(PageStates, state => "<VisualState x:Name=\"" + state + "\" />")) +
            "</VisualStateGroup></VisualStateManager.VisualStateGroups>" +
            "<Grid.RowDefinitions><RowDefinition Height=\"Auto\" /><RowDefinition /></Grid.RowDefinitions>" +
            "<TextBlock Text=\"{TemplateBinding Title}\" Margin=\"8,4\" />" +
            "<StackPanel Orientation=\"Horizontal\" HorizontalAlignment=\"Right\">" +
            "<Button x:Name=\"PART_MinimizeButton\" Content=\"_\" Width=\"32\" /><Button x:Name=\"PART_CloseButton\" Content=\"X\" Width=\"32\" />" +
            "</StackPanel>" +
            "<AdornerDecorator Grid.Row=\"1\"><ContentPresenter x:Name=\"PART_ContentPresenter\" /></AdornerDecorator>" +
            "</Grid></ControlTemplate>";

        public ThemedDialog()
            : this(Theme.Entering)
        {
        }

        public ThemedDialog(Theme theme)
        {
            Template = (ControlTemplate)XamlReader.Parse(TemplateXaml);
            SetTheme(theme, ThemeBase.Light, null, null);
        }

        public void SetTheme(Theme theme, ThemeBase themeBase, Color? accentColor, Color? accentContrastColor)
        {
            Background = theme == Theme.Dark ? Brushes.DimGray : Brushes.White;
            BorderBrush = new SolidColorBrush(accentColor ?? Colors.SteelBlue);
            Foreground = new SolidColorBrush(theme == Theme.Dark ? accentContrastColor ?? Colors.White : Colors.Black);
        }
    }
}
