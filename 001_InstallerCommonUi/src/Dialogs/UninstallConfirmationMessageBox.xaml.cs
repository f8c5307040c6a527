/*
 * Code-behind for a themed uninstall confirmation dialog: Uninstall sets DialogResult to true,
 * while Cancel and the template's close button set it false, which closes a window shown with
 * ShowDialog. Callers read SaveSettings afterwards.
 */
using System.Windows;

namespace InstallerCommon.Ui.Dialogs
{
	public partial class UninstallConfirmationMessageBox
	{		
		private System.Windows.Controls.Button closeButton;

		public UninstallConfirmationMessageBox() : base(Xeam.Base.UI.Theme.Dark)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Both unchecked and indeterminate (null) count as false.
		/// </summary>
		public bool SaveSettings => SaveSettingsCheckbox.IsChecked ?? false;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// The close button comes from the control template, so it can only be wired up once
			// the template is applied.
			this.closeButton = (System.Windows.Controls.Button)this.GetTemplateChild("PART_CloseButton");
			this.closeButton.Click += new System.Windows.RoutedEventHandler(this.CloseButton_Click);
		}
		
		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void Uninstall_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}
	}
}
