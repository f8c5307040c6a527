/*
 * Turns the bound InstallationMode into a newly created control of the type given for install,
 * uninstall or repair. Each conversion builds a fresh instance through the type's parameterless
 * constructor, so a control keeps no state across mode changes.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Xeam.VisualInstaller.Status;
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
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The value is unboxed directly, so anything other than an InstallationMode throws. A
            // mode outside the three returns DoNothing and keeps the current content.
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
