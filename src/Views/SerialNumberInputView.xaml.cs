using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for SerialNumberInputView.xaml
    /// </summary>
    public partial class SerialNumberInputView : UserControl
    {
        public SerialNumberInputView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Marks any typed text that is not an ASCII letter or digit as handled, so the TextBox
        /// never inserts it.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //Here we can filter out the illegal characters
            //Now, we only allow typing letters and digits
            string strAllowableCharacters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            if (!strAllowableCharacters.Contains(e.Text))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }
    }
}
