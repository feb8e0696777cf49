using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterEnOceanNameEditView.
    /// </summary>
    public partial class ParameterEnOceanNameEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterEnOceanNameEditView"/> class.
        /// </summary>
        public ParameterEnOceanNameEditView()
        {
            // InitializeComponent builds this view from its XAML markup; its named elements are
            // unset before it runs.
            this.InitializeComponent();
        }
        #endregion
    }
}
