using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterIpAdrEditView.
    /// </summary>
    public partial class ParameterIpAdrEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterIpAdrEditView"/> class.
        /// </summary>
        public ParameterIpAdrEditView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
