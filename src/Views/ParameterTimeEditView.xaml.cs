using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterTimeEditView.
    /// </summary>
    public partial class ParameterTimeEditView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterTimeEditView"/> class.
        /// </summary>
        public ParameterTimeEditView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
