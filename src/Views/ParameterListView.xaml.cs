using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterListView.
    /// </summary>
    public partial class ParameterListView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterListView"/> class.
        /// </summary>
        public ParameterListView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
