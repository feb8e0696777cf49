using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterEnOceanDeviceStatusView.
    /// </summary>
    public partial class ParameterEnOceanDeviceStatusView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterEnOceanDeviceStatusView"/> class.
        /// </summary>
        public ParameterEnOceanDeviceStatusView()
        {
            // InitializeComponent builds the status view from its XAML markup; named elements
            // exist only after this call runs.
            this.InitializeComponent();
        }
        #endregion
    }
}
