/*
 * Verification form for a CFI_103's differential pressure, built on UIVerifCalib with the label
 * "Presión diferencial". When its event is raised, it reports the device's PresionDiferencialValor
 * as a float rather than a raw AD count.
 */
using System.Windows.Forms;
using System.Resources;



namespace Correctoras.src.forms.UICFI103
{
    internal class UIVerificPresionDiferencial : UIVerifCalib
    {
        private System.ComponentModel.IContainer components;

        public UIVerificPresionDiferencial(Correctoras.src.core.Calibracion calib, Correctoras.src.core.ModelCFI.CFI_103 c)
            : base(calib, c, 36, 15, "Presión diferencial") 
        {
            InitializeComponent();
            // Each raise of OnValorRecibido gets its out value from recibiPresion.
            this.OnValorRecibido += new UIVerifCalib.ValorRecibido(recibiPresion);
            this.Text = "Verificación de presión diferencial...";
        }

        private void recibiPresion(out float presion)
        {
            // The cast throws InvalidCastException if correctora is not a CFI_103.
            Correctoras.src.core.ModelCFI.CFI_103 c = (Correctoras.src.core.ModelCFI.CFI_103)this.correctora;
            presion = c.PresionDiferencialValor;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are freed only on explicit disposal, and the base always disposes.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
