/*
 * Decides, per product, whether to show the subscription info dialog before going on. If the
 * registry reader reports the flag as set, the dialog is shown modally with a view model that
 * receives the continue action, and ShowDialog blocks until the dialog closes. On that path this
 * presenter never calls the action itself. Otherwise the continue action runs at once.
 */
using System;
using InstallerCommon.Ui.Utils;
using InstallerCommon.Ui.ViewModels;
using Xeam.VisualInstaller.Localization;
using Xeam.VisualInstaller.Utilities;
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
        public void PresentOrContinue() {
            // A new reader is made on each call, so the flag is read afresh every time.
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
