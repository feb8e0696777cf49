using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterZpShowView.
    /// </summary>
    public partial class ParameterZpShowView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterZpShowView"/> class.
        /// </summary>
        public ParameterZpShowView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
