/*
 * WPF user control whose code-behind just loads its XAML-declared layout when created.
 */
using System.Windows.Controls;

namespace CncConvProg.View.Lavorazioni.Fresatura.ScanalaturaLinea
{
    /// <summary>
    /// Interaction logic for ScanalaturaLineaOperazioniView.xaml
    /// </summary>
    public partial class ScanalaturaLineaOperazioniView : UserControl
    {
        public ScanalaturaLineaOperazioniView()
        {
            // Creates and wires the elements described in the XAML, so the control has content
            // once constructed.
            this.InitializeComponent();
        }
    }
}
