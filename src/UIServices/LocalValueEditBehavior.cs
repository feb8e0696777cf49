using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KwlInbetriebnahme.Model;

namespace KwlInbetriebnahme.UIServices
{
    /// <summary>
    /// Attached behaviour for the local value edit of a TextBox: on every text change it hands the
    /// text to EditParameter's EditText and then executes Command with
    /// "HasOkButtonVisibilityChanged", so the OK button follows the typed value.
    /// </summary>
    public static class LocalValueEditBehavior
    {
        private const string CommandParameter = "HasOkButtonVisibilityChanged";

        /// <summary>
        /// The edit copy (an EditableParameterBase) that receives the typed text.
        /// </summary>
        public static readonly DependencyProperty EditParameterProperty =
            DependencyProperty.RegisterAttached("EditParameter", typeof(object),
              typeof(LocalValueEditBehavior), new PropertyMetadata(null, OnAttachedChanged));

        public static object GetEditParameter(DependencyObject obj)
        {
            return obj.GetValue(EditParameterProperty);
        }

        public static void SetEditParameter(DependencyObject obj, object value)
        {
            obj.SetValue(EditParameterProperty, value);
        }

        /// <summary>
        /// The command executed after each hand-over.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand),
              typeof(LocalValueEditBehavior), new PropertyMetadata(null, OnAttachedChanged));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Hooks the TextBox once and hands its current text over, as the binding may have set the
        /// text before the behaviour was complete.
        /// </summary>
        private static void OnAttachedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            if (textBox != null)
            {
                textBox.TextChanged -= OnTextChanged;
                textBox.TextChanged += OnTextChanged;
                HandOver(textBox);
            }
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            HandOver((TextBox)sender);
        }

        private static void HandOver(TextBox textBox)
        {
            EditableParameterBase parameter = GetEditParameter(textBox) as EditableParameterBase;
            if (parameter != null)
                parameter.EditText = textBox.Text;

            ICommand command = GetCommand(textBox);
            if (command != null && command.CanExecute(CommandParameter))
                command.Execute(CommandParameter);
        }
    }
}
