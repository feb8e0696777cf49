using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterEEpEditView.
    /// </summary>
    public partial class ParameterEEpEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterEEpEditView"/> class.
        /// </summary>
        public ParameterEEpEditView()
        {
            // Loads this view's XAML markup; named elements and bindings exist only after this
            // call.
            this.InitializeComponent();
        }
        #endregion
    }
}
