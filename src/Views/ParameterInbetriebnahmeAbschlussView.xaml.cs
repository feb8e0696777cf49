using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterInbetriebnahmeAbschlussView.
    /// </summary>
    public partial class ParameterInbetriebnahmeAbschlussView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterInbetriebnahmeAbschlussView"/> class.
        /// </summary>
        public ParameterInbetriebnahmeAbschlussView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
