/*
 * WPF user control whose code-behind only builds its XAML-declared layout when an instance is
 * constructed.
 */
using System.Windows.Controls;

namespace CncConvProg.View.Lavorazioni.Foratura.OperazioniDataTemplate
{
    /// <summary>
    /// Interaction logic for OperazioneBarenaturaDataTemplate.xaml
    /// </summary>
    public partial class OperazioneBarenaturaDataTemplate : UserControl
    {
        public OperazioneBarenaturaDataTemplate()
        {
            // Loads the elements declared in the XAML markup; without this call the control
            // renders empty.
            this.InitializeComponent();
        }
    }
}
