/*
 * Returns web data for the current installer, or null when no installer id can be read from the
 * installer name.
 */
using InstallerCommon.Ui.Utils;
using System;
using System.Threading.Tasks;
using Xeam.VisualInstaller.Utilities;

namespace InstallerCommon.Ui
{
    public static class InstallerWebDataProvider
    {
        public static async Task<WebData> Get(Logger logger, string webDataUrl)
        {
            WebData webData = null;

            var installerNameParamsHelper = new InstallerNameParameters();
            if (installerNameParamsHelper.TryGetInstallerId(out string installerId))
            {
                var installerWebData = new InstallerWebData(installerId, webDataUrl);
                try
                {
                    webData = await installerWebData.LoadWebData();
                }
                catch (Exception exception)
                {
                    // A failed download is logged and gives null instead of an exception, so
                    // callers must handle null.
                    logger.Log("Failed to get WebData: " + exception.ToString());
                }
            }

            return webData;
        }
    }
}
