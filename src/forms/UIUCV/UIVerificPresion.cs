/*
 * Pressure verification dialog. It configures UIVerifCalib with fixed arguments and a title, then
 * answers each value request with the model's PresionValor.
 */
using Correctoras.src.core;

namespace Correctoras.src.forms.UIUCV
{
    internal class UIVerificPresion : UIVerifCalib
    {
        public UIVerificPresion(Calibracion calib, UCV_117 c)
            : base(calib, c, 8, 15, "Presión")
        {
            this.OnValorRecibido += new UIVerifCalib.ValorRecibido(recibirValor);
            this.Text = "Verificación de presión...";
        }

        private void recibirValor(out float valor)
        {
            // The cast assumes the verified device is a UCV_117.
            valor = ((UCV_117)this.correctora).PresionValor;
        }
    }
}
