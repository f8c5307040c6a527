/*
 * Lets a TextBlock take formatted text as a XAML string through the RichText attached property.
 * Each time the value changes to a non-null string, the string is wrapped in a Span and parsed
 * with the WPF presentation namespace as the default. The resulting Span then replaces all of the
 * block's inlines. A null value, or a string that fails to parse, leaves the current inlines as
 * they were.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace InstallerCommon.Ui.Behaviors
{
    public class TextBlockBehavior
    {
        /// <summary>
        /// The default value is null, and RichTextChanged runs on every change.
        /// </summary>
        public static readonly DependencyProperty RichTextProperty =
            DependencyProperty.RegisterAttached("RichText", typeof(string), typeof(TextBlockBehavior), new PropertyMetadata(null, RichTextChanged));

        public static string GetRichText(TextBlock textBlock)
        {
            return (string)textBlock.GetValue(RichTextProperty);
        }

        public static void SetRichText(TextBlock textBlock, string value)
        {
            textBlock.SetValue(RichTextProperty, value);
        }

        private static void RichTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlock = d as TextBlock;
            if (textBlock == null)
            {
                return;
            }
            // A null or non-string value does nothing, so clearing the property keeps the last
            // rendered text.
            var richText = e.NewValue as string;
            if (richText != null)
            {
                AddRichText(textBlock, richText);
            }
        }

        private static void AddRichText(TextBlock textBlock, string richText)
        {
            // Parse errors are caught before the inlines are touched, so invalid markup leaves the
            // old content in place.
            try
            {
                // Wrapping gives the fragment a single root, so text like "Click
                // <Bold>Next</Bold>" parses into one Span holding a run and a Bold; markup
                // characters such as & must already be escaped.
                var wrappedXaml = string.Format(
                    "<Span>{0}</Span>",
                    richText);
                var context = new ParserContext();
                // With this default namespace, the fragment can use tags like Bold without
                // declaring xmlns.
                context.XmlnsDictionary.Add(string.Empty, "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
                var newInline = (Span)Parse(wrappedXaml, context);
                if (newInline != null)
                {
                    textBlock.Inlines.Clear();
                    textBlock.Inlines.Add(newInline);
                }
            }
            catch (Exception)
            {
            }
        }

        private static Object Parse(String xaml, ParserContext context)
        {
            Object p = null;

            // The string reaches XamlReader as UTF-8 bytes, and the stream is disposed once
            // loading returns.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xaml)))
            {
                p = XamlReader.Load(stream, context);
            }

            return p;
        }
    }
}
