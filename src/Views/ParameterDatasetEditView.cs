using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterDatasetEditView.
    /// </summary>
    public partial class ParameterDatasetEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDatasetEditView"/> class.
        /// </summary>
        public ParameterDatasetEditView()
        {
            // InitializeComponent builds this view from its XAML markup; named elements are unset
            // before this call.
            this.InitializeComponent();
        }
        #endregion
    }
}
