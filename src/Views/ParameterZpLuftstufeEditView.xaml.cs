using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterZpLuftstufeEditView.
    /// </summary>
    public partial class ParameterZpLuftstufeEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterZpLuftstufeEditView"/> class.
        /// </summary>
        public ParameterZpLuftstufeEditView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
