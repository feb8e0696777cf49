using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterDateEditView.
    /// </summary>
    public partial class ParameterDateEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterDateEditView"/> class.
        /// </summary>
        public ParameterDateEditView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
