/*
 * Stand-in for the theme library's ButtonEdit: a text box between a left and a right button, each
 * running its command with its parameter (template in Themes/Generic.xaml).
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welletec.Pilot.Theme.Controls
{
    public class ButtonEdit : TextBox
    {
        public static readonly DependencyProperty LeftCommandProperty =
            DependencyProperty.Register(nameof(LeftCommand), typeof(ICommand), typeof(ButtonEdit));

        public static readonly DependencyProperty RightCommandProperty =
            DependencyProperty.Register(nameof(RightCommand), typeof(ICommand), typeof(ButtonEdit));

        public static readonly DependencyProperty LeftCommandParameterProperty =
            DependencyProperty.Register(nameof(LeftCommandParameter), typeof(object), typeof(ButtonEdit));

        public static readonly DependencyProperty RightCommandParameterProperty =
            DependencyProperty.Register(nameof(RightCommandParameter), typeof(object), typeof(ButtonEdit));

        static ButtonEdit()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonEdit), new FrameworkPropertyMetadata(typeof(ButtonEdit)));
        }

        public ICommand LeftCommand
        {
            get { return (ICommand)GetValue(LeftCommandProperty); }
            set { SetValue(LeftCommandProperty, value); }
        }

        public ICommand RightCommand
        {
            get { return (ICommand)GetValue(RightCommandProperty); }
            set { SetValue(RightCommandProperty, value); }
        }

        public object LeftCommandParameter
        {
            get { return GetValue(LeftCommandParameterProperty); }
            set { SetValue(LeftCommandParameterProperty, value); }
        }

        public object RightCommandParameter
        {
            get { return GetValue(RightCommandParameterProperty); }
            set { SetValue(RightCommandParameterProperty, value); }
        }
    }
}
