using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterErrorResetView.
    /// </summary>
    public partial class ParameterErrorResetView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterErrorResetView"/> class.
        /// </summary>
        public ParameterErrorResetView()
        {
            // Loads this view's XAML markup; its named elements and bindings exist only after this
            // call runs.
            this.InitializeComponent();
        }
        #endregion
    }
}
