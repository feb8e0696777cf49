using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterStringValueEditView.
    /// </summary>
    public partial class ParameterStringValueEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterStringValueEditView"/> class.
        /// </summary>
        public ParameterStringValueEditView()
        {
            // InitializeComponent builds this view from its XAML markup; nothing declared there
            // exists before it runs.
            this.InitializeComponent();
        }
        #endregion
    }
}
