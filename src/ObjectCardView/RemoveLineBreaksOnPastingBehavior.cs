/*
 * Attached "Enabled" property that, when true, hooks the element's paste event so that line
 * endings in pasted text become spaces and multi-line clipboard text arrives as one line. Setting
 * it false unhooks the handler.
 */
using System;
using System.Windows;

namespace Welletec.Pilot.SDK.Controls3.ObjectCardView
{
    public class RemoveLineBreaksOnPastingBehavior
    {
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(RemoveLineBreaksOnPastingBehavior), new PropertyMetadata(false, OnEnableChanged));

        public static void SetEnabled(DependencyObject element, bool value)
        {
            element.SetValue(EnabledProperty, value);
        }

        public static bool GetEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(EnabledProperty);
        }

        private static void OnEnableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is bool && (bool)e.NewValue)
                DataObject.AddPastingHandler(sender, OnPaste);
            else
                DataObject.RemovePastingHandler(sender, OnPaste);
        }

        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Prefers Unicode text when the clipboard offers it, otherwise plain Text.
            var format = ToDataFormats(e.DataObject.GetDataPresent(ToDataFormats(TextDataFormat.UnicodeText)) ? TextDataFormat.UnicodeText : TextDataFormat.Text);
            // Each line ending becomes one space, e.g. "a\r\nb" becomes "a b".
            var text = ((string)e.DataObject.GetData(format)).ReplaceLineEndings(" ");
            var dataObject = new DataObject();
            dataObject.SetData(format, text);
            // The new data object carries only the converted text, so other clipboard formats such
            // as RTF are dropped from this paste.
            e.DataObject = dataObject;
        }

        /// <summary>
        /// Unknown formats map to UnicodeText; only Text and UnicodeText reach this method here.
        /// </summary>
        private static string ToDataFormats(TextDataFormat format)
        {
            switch (format)
            {
                case TextDataFormat.Text:
                    return DataFormats.Text;
                case TextDataFormat.UnicodeText:
                    return DataFormats.UnicodeText;
                case TextDataFormat.Rtf:
                    return DataFormats.Rtf;
                case TextDataFormat.Html:
                    return DataFormats.Html;
                case TextDataFormat.CommaSeparatedValue:
                    return DataFormats.CommaSeparatedValue;
                default:
                    return DataFormats.UnicodeText;
            }
        }
    }
}
