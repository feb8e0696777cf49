using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterWlanSsidSelectView.
    /// </summary>
    public partial class ParameterWlanSsidSelectView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterWlanSsidSelectView"/> class.
        /// </summary>
        public ParameterWlanSsidSelectView()
        {
            // Loads the XAML markup for this view; its named elements and bindings exist only
            // after this call.
            this.InitializeComponent();
        }
        #endregion
    }
}
