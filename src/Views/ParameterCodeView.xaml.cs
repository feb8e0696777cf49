/*
 * Code-behind for a view where typing a code into a password box unlocks modes. OnPasswortChanged
 * compares the typed text with two fixed codes and sets two bool dependency properties. Bindings
 * on the view can follow those properties. Every change is checked again from scratch, so editing
 * the text away from a matching code turns both modes off again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace KwlInbetriebnahme.Views
{
    /// <summary>
    /// Summary description for ParameterCodeView.
    /// </summary>
    public partial class ParameterCodeView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterCodeView"/> class.
        /// </summary>
        public ParameterCodeView()
        {
            this.InitializeComponent();
        }
        public bool IsServiceModeEnabled
        {
            get { return (bool)this.GetValue(IsServiceModeEnabledProperty); }
            set { this.SetValue(IsServiceModeEnabledProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so the default stays false until a code matches.
        /// </summary>
        public static readonly DependencyProperty IsServiceModeEnabledProperty =
            DependencyProperty.Register("IsServiceModeEnabled", typeof(bool),
              typeof(ParameterCodeView));

        public bool IsOemModeEnabled
        {
            get { return (bool)this.GetValue(IsOemModeEnabledProperty); }
            set { this.SetValue(IsOemModeEnabledProperty, value); }
        }
        public static readonly DependencyProperty IsOemModeEnabledProperty =
           DependencyProperty.Register("IsOemModeEnabled", typeof(bool),
             typeof(ParameterCodeView));

        /// <summary>
        /// A sender that is not a PasswordBox leaves both flags unchanged.
        /// </summary>
        public void OnPasswortChanged(object sender, EventArgs e)
        {

            PasswordBox pw = sender as PasswordBox;
            if (pw != null)
            {
                // The first code grants both modes and the second grants only service mode; any
                // other text, including an empty box, clears both.
                if (pw.Password == "<OEM_SERVICE_CODE>")
                {
                    // Passwort is checked
                    IsServiceModeEnabled = true;
                    IsOemModeEnabled = true;
                }
                else if (pw.Password == "<SERVICE_CODE>")
                {
                    // Passwort is checked
                    IsServiceModeEnabled = true;
                    IsOemModeEnabled = false;
                }
                else
                {
                    IsServiceModeEnabled = false;
                    IsOemModeEnabled = false;
                }            
            }         
        }
        #endregion
    }
}
