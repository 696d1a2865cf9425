/*
 * WPF user control whose constructor only loads its XAML layout; any behaviour comes from that
 * markup.
 */
using System.Windows.Controls;

namespace CncConvProg.View.Lavorazioni.Foratura.OperazioniDataTemplate
{
    /// <summary>
    /// Interaction logic for OperazioniCommonScreenView.xaml
    /// </summary>
    public partial class OperazioniCommonScreenView : UserControl
    {
        public OperazioniCommonScreenView()
        {
            // Builds the visual tree from the XAML; skipping it leaves an empty control.
            this.InitializeComponent();
        }
    }
}
