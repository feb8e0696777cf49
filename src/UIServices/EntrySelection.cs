using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using KwlInbetriebnahme.Model;
using KwlInbetriebnahme.ViewModel;

namespace KwlInbetriebnahme.UIServices
{
    /// <summary>
    /// Opens the entry chosen in a list: set OpensEntry="True" on a list whose DataContext is the
    /// MainViewModel, and choosing an entry makes it SelectedParameter and runs ChangeViewCommand
    /// "Edit".
    /// </summary>
    public static class EntrySelection
    {
        public static readonly DependencyProperty OpensEntryProperty =
            DependencyProperty.RegisterAttached("OpensEntry", typeof(bool), typeof(EntrySelection),
                                                new PropertyMetadata(false, OnOpensEntryChanged));

        public static bool GetOpensEntry(DependencyObject obj)
        {
            return (bool)obj.GetValue(OpensEntryProperty);
        }

        public static void SetOpensEntry(DependencyObject obj, bool value)
        {
            obj.SetValue(OpensEntryProperty, value);
        }

        private static void OnOpensEntryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Selector list = d as Selector;
            if (list == null)
                return;

            if ((bool)e.NewValue)
                list.SelectionChanged += List_SelectionChanged;
            else
                list.SelectionChanged -= List_SelectionChanged;
        }

        private static void List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Selector list = (Selector)sender;
            ParameterBase entry = list.SelectedItem as ParameterBase;
            MainViewModel viewModel = list.DataContext as MainViewModel;
            if (entry == null || viewModel == null)
                return;

            // The selection is cleared first so the same entry can be chosen again later; clearing
            // raises this event once more with no entry.
            list.SelectedItem = null;
            viewModel.SelectedParameter = entry;
            viewModel.ChangeViewCommand.Execute("Edit");
        }
    }
}
