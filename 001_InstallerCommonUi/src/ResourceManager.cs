/*
 * Merges a XAML resource dictionary, given by an absolute URI, into the application resources. A
 * null, empty or whitespace path throws ArgumentNullException, and a relative path makes the Uri
 * constructor throw.
 */
using System;
using System.Windows;

namespace InstallerCommon.Ui
{
    public class ResourceManager
    {
        public void Add(string resourcePath)
        {
            if (!string.IsNullOrWhiteSpace(resourcePath))
            {
                var resDictionary = new ResourceDictionary
                {
                    Source = new Uri(resourcePath, UriKind.Absolute)
                };

                Application.Current.Resources.MergedDictionaries.Add(resDictionary);
            }
            else
            {
                throw new ArgumentNullException();
            }
        }
    }
}
