using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterEnOceanDeviceEditView.
    /// </summary>
    public partial class ParameterEnOceanDeviceEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterEnOceanDeviceEditView"/> class.
        /// </summary>
        public ParameterEnOceanDeviceEditView()
        {
            // Loads this edit view's XAML markup; named elements and bindings are created only
            // once this call has run.
            this.InitializeComponent();
        }
        #endregion
    }
}
