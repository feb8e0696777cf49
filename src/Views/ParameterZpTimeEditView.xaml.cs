using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterZpTimeEditView.
    /// </summary>
    public partial class ParameterZpTimeEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterZpTimeEditView"/> class.
        /// </summary>
        public ParameterZpTimeEditView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
