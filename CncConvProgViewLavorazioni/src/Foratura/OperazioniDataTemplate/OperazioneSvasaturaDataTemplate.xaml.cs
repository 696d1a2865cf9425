/*
 * WPF user control with no logic of its own beyond loading its XAML layout on construction.
 */
using System.Windows.Controls;

namespace CncConvProg.View.Lavorazioni.Foratura.OperazioniDataTemplate
{
    /// <summary>
    /// Interaction logic for OperazioneSvasaturaDataTemplate.xaml
    /// </summary>
    public partial class OperazioneSvasaturaDataTemplate : UserControl
    {
        public OperazioneSvasaturaDataTemplate()
        {
            // Must run in the constructor so named elements and bindings from the XAML exist
            // before use.
            this.InitializeComponent();
        }
    }
}
