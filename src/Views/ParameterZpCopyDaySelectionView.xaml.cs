/*
 * Code-behind for a control with a bindable Title string dependency property that defaults to the
 * empty string, so a parent can set or bind a title on it.
 */
using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    public partial class ParameterZpCopyDaySelectionView : UserControl
    {
        public ParameterZpCopyDaySelectionView()
        {
            this.InitializeComponent();
        }
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        /// <summary>
        /// The CLR wrapper only forwards to GetValue and SetValue, because bindings bypass it.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register(
             "Title",
             typeof(string),
             typeof(ParameterZpCopyDaySelectionView),
             new UIPropertyMetadata(string.Empty));
    }
}
