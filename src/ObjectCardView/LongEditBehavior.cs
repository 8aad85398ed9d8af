/*
 * Attached "Enable" property that turns a ButtonEdit's left and right buttons into decrement and
 * increment of the whole number shown in its text. Turning it on wires both commands with the
 * control itself as parameter; turning it off clears them.
 */
using System;
using System.Globalization;
using System.Windows;
using Welletec.Pilot.SDK.Controls3.Commands;
using Welletec.Pilot.Theme.Controls;

namespace Welletec.Pilot.SDK.Controls3.ObjectCardView
{
    public class LongEditBehavior
    {
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(LongEditBehavior), new PropertyMetadata(false, OnEnableChanged));

        public static void SetEnable(DependencyObject element, bool value)
        {
            element.SetValue(EnableProperty, value);
        }

        public static bool GetEnable(DependencyObject element)
        {
            return (bool)element.GetValue(EnableProperty);
        }

        private static void OnEnableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the property is attached to anything other than a ButtonEdit.
            var buttonEdit = (ButtonEdit)sender;
            if (!(bool)e.NewValue)
            {
                buttonEdit.LeftCommand = null;
                buttonEdit.RightCommand = null;
                return;
            }

            // The control is passed to its own commands so that the shared static handlers know
            // which text to change.
            buttonEdit.LeftCommandParameter = buttonEdit;
            buttonEdit.RightCommandParameter = buttonEdit;

            buttonEdit.LeftCommand = new DelegateCommand<ButtonEdit>(DecrementValue);
            buttonEdit.RightCommand = new DelegateCommand<ButtonEdit>(IncrementValue);
        }

        private static void IncrementValue(ButtonEdit buttonEdit)
        {
            UpdateValue(buttonEdit, x => ++x);
        }

        private static void DecrementValue(ButtonEdit buttonEdit)
        {
            UpdateValue(buttonEdit, x => --x);
        }

        private static void UpdateValue(ButtonEdit buttonEdit, Func<long, long> func)
        {
            long value;
            // Unparsable text leaves value at 0 from TryParse, so "abc" becomes "0", while "41"
            // becomes "42" on increment.
            if (long.TryParse(buttonEdit.Text, out value))
            {
                value = func(value);
            }
            // Written in invariant culture, the same form TryParse reads back on the next click.
            buttonEdit.Text = value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
