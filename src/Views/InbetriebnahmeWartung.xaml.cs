using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for InbetriebnahmeWartung.
    /// </summary>
    public partial class InbetriebnahmeWartung : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InbetriebnahmeWartung"/> class.
        /// </summary>
        public InbetriebnahmeWartung()
        {
            // InitializeComponent builds the view from its XAML markup; nothing declared in markup
            // exists before it runs.
            this.InitializeComponent();
        }
        #endregion
    }
}
