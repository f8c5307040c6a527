/*
 * Draws a row of step indicators into PART_RootGrid. Each step gets a star-width column holding a
 * Border coloured as reached or remaining, and fixed-width spacer columns sit between the steps.
 * TotalStepsCount and Progress are the only properties with change callbacks, and each change
 * rebuilds the whole grid through DrawProgressIndicators. The brushes and the spacing are read
 * only while drawing, so a change to them shows only after the next change of steps or progress.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace InstallerCommon.Ui.Controls {
    public partial class InstallationProgress : UserControl {
        /// <summary>
        /// Bindable but has no change callback; the constructor replaces its metadata default of
        /// white with red.
        /// </summary>
        public static readonly DependencyProperty ProgressReachedBackgroundProperty =
            DependencyProperty.Register(nameof(ProgressReachedBackground), typeof(SolidColorBrush), typeof(InstallationProgress), new PropertyMetadata(Brushes.White));
        public static readonly DependencyProperty TotalStepsCountProperty =
            DependencyProperty.Register(nameof(TotalStepsCount), typeof(int), typeof(InstallationProgress), new PropertyMetadata(0, OnTotalStepsCountChanged));
        /// <summary>
        /// Nullable, and while it is null no indicator is drawn at all.
        /// </summary>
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
        /// Plain property: it is not bindable, and setting it does not redraw.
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
        /// Example: TotalStepsCount 3 and Progress 1 give five columns (step, 5-unit spacer, step,
        /// spacer, step), with indicators in columns 0, 2 and 4. Only the first indicator is
        /// reached, since Progress &gt; i holds just for i = 0.
        /// </summary>
        private void DrawProgressIndicators() {
            // Clearing first keeps repeated redraws from stacking columns and indicators.
            PART_RootGrid.Children.Clear();
            PART_RootGrid.ColumnDefinitions.Clear();
            PART_RootGrid.RowDefinitions.Clear();
            // Index of the next free column, spacers included, so the indicator of step i lands in
            // column 2i.
            int counter = 0;
            // Zero or negative steps, or null progress, leave the grid empty.
            if (TotalStepsCount > 0 && Progress != null) {
                for (int i = 0; i < TotalStepsCount; i++) {
                    PART_RootGrid.ColumnDefinitions.Add(new ColumnDefinition() {
                        Width = new GridLength(1, GridUnitType.Star)
                    });
                    counter++;
                    // Progress 0 marks every step as remaining, and a Progress at or above
                    // TotalStepsCount marks every step as reached.
                    var indicator = new Border() {
                        Background = Progress > i ? ProgressReachedBackground : ProgressRemainingBackground
                    };
                    Grid.SetColumn(indicator, counter - 1);
                    PART_RootGrid.Children.Add(indicator);
                    // No spacer follows the last step, so the row ends flush with an indicator.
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
