/*
 * Themed dialog that finds its close button in the template once the template is applied. A click
 * detaches the handler and closes the dialog. If the template has no PART_CloseButton, no close
 * handler is wired.
 */
using System.Windows;
using System.Windows.Controls;
using Xeam.Base.UI;
namespace InstallerCommon.Ui.Dialogs {
    public partial class SubscriptionInfoDialog : ThemedDialog {
        private Button closeButton;
        public SubscriptionInfoDialog() {
            InitializeComponent();
        }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            closeButton = GetTemplateChild("PART_CloseButton") as Button;
            if (closeButton != null) {
                closeButton.Click += CloseButton_Click;
            }
        }
        private void CloseButton_Click(object sender, RoutedEventArgs e) {
            closeButton.Click -= CloseButton_Click;
            Close();
        }
    }
}
