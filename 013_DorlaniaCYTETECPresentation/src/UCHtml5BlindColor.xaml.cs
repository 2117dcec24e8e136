/*
 * Declares a partial user control extending UCHtml5MenuCommonControl, whose constructor loads its
 * XAML-defined content.
 */
namespace Dorlania.CYTETEC.Presentation {
    
    /// <summary>
    /// UCHtml5BlindColor
    /// </summary>
    public partial class UCHtml5BlindColor : Dorlania.CYTETEC.Presentation.UCHtml5MenuCommonControl {
        
        public UCHtml5BlindColor() {
            // Builds the elements declared in the XAML markup so they exist before the control is
            // used.
            InitializeComponent();
        }
    }
}
