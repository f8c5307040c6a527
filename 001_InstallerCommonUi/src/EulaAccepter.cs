/*
 * Marks the EULA as accepted by writing ISEULAACCEPTED=1 into the installer bundle variables.
 */
using Xeam.VisualInstaller;

namespace InstallerCommon.Ui
{
    public static class EulaAccepter
    {
        public static void AcceptEula(PageViewModelBase viewModel)
        {
            viewModel.WriteVariableToBundle("ISEULAACCEPTED", "1", false);
        }
    }
}
