using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterZpEditView.
    /// </summary>
    public partial class ParameterZpEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterZpEditView"/> class.
        /// </summary>
        public ParameterZpEditView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
