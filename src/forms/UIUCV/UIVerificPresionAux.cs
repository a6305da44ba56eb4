/*
 * Auxiliary pressure verification dialog. It requires a UCV_117_Ver01 model and answers each value
 * request from OnValorRecibido with PresionAuxValor.
 */
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;

namespace Correctoras.src.forms.UIUCV
{
    internal class UIVerificPresionAux : UIVerifCalib
    {
        public UIVerificPresionAux(Calibracion calib, UCV_117_Ver01 c)
            : base(calib, c, 28, 15, "Presión auxiliar")
        {
            this.OnValorRecibido += new UIVerifCalib.ValorRecibido(recibirValor);
            this.Text = "Verificación de presión auxiliar...";
        }

        private void recibirValor(out float valor)
        {
            // This cast holds because the constructor only accepts a UCV_117_Ver01.
            valor = ((UCV_117_Ver01)this.correctora).PresionAuxValor;
        }
    }
}
