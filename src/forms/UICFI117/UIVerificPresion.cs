/*
 * Pressure verification form built on UIVerifCalib, given 8, 15 and the label "Presión". Its
 * OnValorRecibido handler reads the current pressure from the device object.
 */
using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;

namespace Correctoras.src.forms.UICFI117
{
    class UIVerificPresion : UIVerifCalib
    {
        private System.ComponentModel.IContainer components;

        public UIVerificPresion(Calibracion calib, Correctoras.src.core.ModelCFI.CFI_117 c) : 
            base(calib, c, 8, 15,"Presión")
        {
            this.InitializeComponent();
            this.OnValorRecibido += new ValorRecibido(recibiPresion);
            this.Text = "Verificación de presión...";
        }

        /// <summary>
        /// Casts correctora to CFI_117, so the base must hold that device type.
        /// </summary>
        private void recibiPresion(out float presion)
        {
            presion = ((CFI_117)correctora).PresionValor;
        }

        protected override void Dispose(bool disposing)
        {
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
