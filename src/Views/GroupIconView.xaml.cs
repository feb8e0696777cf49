using System.Windows;
using System.Windows.Controls;
using KwlInbetriebnahme.UIServices;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for GroupIconView.
    /// </summary>
    public partial class GroupIconView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupIconView"/> class.
        /// </summary>
        public GroupIconView()
        {
            // InitializeComponent loads this view's XAML markup; its named elements and bindings
            // exist only after this call.
            this.InitializeComponent();

        }
        #endregion
    }
}
