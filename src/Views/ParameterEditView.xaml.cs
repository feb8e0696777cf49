using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterEditView.
    /// </summary>
    public partial class ParameterEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterEditView"/> class.
        /// </summary>
        public ParameterEditView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
